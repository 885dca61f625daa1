/*
 * Target that moves along its right axis at a velocity reapplied every frame and turns black by
 * day and white by night. It dies once its health reaches zero or below.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	private float speed;
	private float baseSpeed;
	public float minDaySpeed = 2.0f;
	public float maxDaySpeed = 2.0f;
	public float nightSpeedMultiplier = 1.4f;
	protected float manualSpeedMultiplier = 1.0f;
	[SerializeField] private int health = 1;
	public int baseScore = 1;
	public int nightScoreMultiplier = 1;

	void Start() {
		CalcualteBaseSpeed();
	}

	void Update() {
		bool isDay = Game.Instance.GetCurrentDayCycle() == DayCycle.DAY;
		if (isDay) {
			GetComponent<SpriteRenderer>().color = Color.black;
		} else {
			GetComponent<SpriteRenderer>().color = Color.white;
		}

		SetSpeed();
	}

	public void CalcualteBaseSpeed() {
		baseSpeed = Random.Range(minDaySpeed, maxDaySpeed);

		bool isDay = Game.Instance.GetCurrentDayCycle() == DayCycle.DAY;
		// The multiplier is fixed when this is called. Game recalculates only when day begins, so
		// enemies alive at nightfall keep their day speed.
		baseSpeed *= isDay ? 1 : nightSpeedMultiplier;
	}

	public void SetSpeed() {
		GetComponent<Rigidbody2D>().velocity = transform.right * baseSpeed * manualSpeedMultiplier;
		// Velocity and zero spin are reset every frame, undoing any push or rotation from
		// collisions.
		GetComponent<Rigidbody2D>().angularVelocity = 0;
	}

	public void SetSpeedMultiplier(float multiplier) {
		manualSpeedMultiplier = multiplier;
	}

	public bool IsDead() {
		return health <= 0;
	}

	public void TakeDamage(int amount = 1) {
		health -= amount;
	}

	public virtual int GetScoreValue() {
		bool isNight = Game.Instance.GetCurrentDayCycle() == DayCycle.NIGHT;
		// For example, baseScore 2 with nightScoreMultiplier 3 gives 2 by day and 6 by night.
		return !isNight ? baseScore : baseScore * nightScoreMultiplier;
	}
}
