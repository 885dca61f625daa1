/*
 * Enemy killed by a tap rather than by bullets. A tap on its own KillTrigger collider gives the
 * player a random boost for the current cycle, then destroys the elite so Game's sweep counts the
 * kill. Its score ignores the night multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class EliteEnemy : Enemy {
	public List<GameObject> availableDayBoosts = new List<GameObject>();
	public List<GameObject> availableNightBoosts = new List<GameObject>();

	private GameObject GetBoost() {
		bool isDay = Game.Instance.GetCurrentDayCycle() == DayCycle.DAY;
		// An int Random.Range excludes its max, so every list index can be picked; an empty list
		// for the current cycle throws.
		return isDay ? availableDayBoosts[ Random.Range(0, availableDayBoosts.Count) ] : availableNightBoosts[ Random.Range(0, availableNightBoosts.Count) ];
	}

	private void Update() {
		// Click Handling
		if (Input.GetMouseButtonDown(0) && !Game.Instance.IsGameOver()) {
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			// The tap must hit this elite's own collider, named exactly "KillTrigger".
			if (hit.collider && hit.collider.name == "KillTrigger" && hit.collider.gameObject == gameObject) {
				Game.Instance.GetPlayer().AddBoost(GetBoost());
				Destroy(this.gameObject);
			}
		}

		SetSpeed();
	}

	public override int GetScoreValue() {
		return baseScore;
	}
}
