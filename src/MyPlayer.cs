using UnityEngine;
using System.Collections.Generic;

public delegate void EnemyPlayerCollisonDelegate();

/// <summary>
/// The player in the middle: faces the last touch, fires while allowed, runs the boosts it is given,
/// and takes enemy hits on bomb charges until none is left.
/// </summary>
public class MyPlayer : MonoBehaviour {
	public GameObject bulletPrefab;
	public float fireInterval = 0.2f; // Seconds between shots

	[HideInInspector] public bool canFire;
	public EnemyPlayerCollisonDelegate collisonCallback;

	private bool isAlive = true;
	private bool armorPiercingBullets;
	private float fireTimer;
	private Dictionary<GameObject, Boost> boosts; // Running boosts by the prefab they came from

	void Awake() {
		boosts = new Dictionary<GameObject, Boost>();
	}

	void Update() {
		transform.right = Camera.main.ScreenToWorldPoint(GameManager.Instance.LastTouchLocation) - transform.position;

		if (canFire && isAlive) {
			fireTimer += Time.deltaTime;
			if (fireTimer >= fireInterval) {
				fireTimer = 0;
				Fire();
			}
		}

		UpdateBoosts();
	}

	private void Fire() {
		Bullet bullet = (Instantiate(bulletPrefab, transform.position, transform.rotation) as GameObject).GetComponent<Bullet>();
		bullet.SetOwner(gameObject);
		bullet.EnabledArmorPierce(armorPiercingBullets);
	}

	private void UpdateBoosts() {
		foreach (var pair in new List<KeyValuePair<GameObject, Boost>>(boosts)) {
			if (pair.Value.UpdateBoost(Time.deltaTime) == Boost.Status.Done) {
				pair.Value.StopBoost();
				boosts.Remove(pair.Key);
				Destroy(pair.Value.gameObject);
			}
		}
	}

	/// <summary>
	/// Starts a copy of the boost prefab; the same boost again restarts its countdown.
	/// </summary>
	public void AddBoost(GameObject boostPrefab) {
		Boost boost;
		if (boosts.TryGetValue(boostPrefab, out boost)) {
			boost.ResetDuration();
		} else {
			boost = (Instantiate(boostPrefab) as GameObject).GetComponent<Boost>();
			boosts.Add(boostPrefab, boost);
			boost.StartBoost();
		}
	}

	public void EnableArmorPiercingBullets(bool enabled) {
		armorPiercingBullets = enabled;
	}

	public bool IsAlive() {
		return isAlive;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		Enemy enemy = other.GetComponent<Enemy>();
		if (enemy != null && isAlive) {
			Destroy(enemy.gameObject);
			// A bomb charge takes the hit; with none left the player dies.
			isAlive = Game.Instance.GetPowerupCharges() > 0;
			collisonCallback();
		}
	}
}
