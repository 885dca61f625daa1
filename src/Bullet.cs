/*
 * Projectile that flies along its facing direction and swaps its sprite for day or night. It
 * destroys itself once off screen. When it touches an Enemy it spawns an explosion and deals one
 * point of damage. If that kills the enemy, it adds the enemy's score and destroys it, and Game's
 * sweep later counts the kill.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public int speed = 100;
	public Sprite dayBulletSprite;
	public Sprite nightBulletSprite;

	public GameObject dayExplosionPrefab;
	public GameObject nightExplosionPrefab;

	GameObject owner;
	bool isArmorPiercing;

	void Start() {
		SetColor();

		// Force is applied only once, in Start, along the bullet's right axis; after that the body
		// coasts.
		GetComponent<Rigidbody2D>().AddForce(transform.right * this.speed);
	}
	
	void Update() {
		SetColor();

		// Destroy bullets created off screen ... just a clean up
		if (IsOutsideScreen()) {
			Destroy(gameObject);         
		}
	}
	
	private bool IsOutsideScreen() {
		Vector3 viewportpoint =  Camera.main.WorldToViewportPoint(transform.position);
		return viewportpoint.x < 0 || viewportpoint.x > 1 || viewportpoint.y < 0 || viewportpoint.y > 1;
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		Enemy enemy = other.GetComponent<Enemy>();
		if (enemy != null) {
			GameObject particalGo = Game.Instance.GetCurrentDayCycle() == DayCycle.DAY ? dayExplosionPrefab : nightExplosionPrefab;
			GameObject.Instantiate(particalGo, other.transform.position, Quaternion.identity);
			enemy.TakeDamage();

			if (enemy.IsDead()) {
				Game.Instance.IncreaseScore(enemy.GetScoreValue());
				Destroy(enemy.gameObject);
			}

			// Armor-piercing bullets survive the hit and can strike further enemies on their path.
			if (!isArmorPiercing)
				Destroy(gameObject);
		}
	}

	private void SetColor() {
		bool isDay = Game.Instance.GetCurrentDayCycle() == DayCycle.DAY;
		
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.sprite = isDay ? dayBulletSprite : nightBulletSprite;
	}

	public void SetOwner(GameObject owningGO) {
		owner = owningGO;
	}

	public void EnabledArmorPierce(bool enabled) {
		isArmorPiercing = enabled;
	}
}
