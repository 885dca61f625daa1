using UnityEngine;

public partial class Game {
	/// <summary>
	/// A random point around the player, beyond the corners of the view, turned so that the enemy's
	/// right axis points at the player.
	/// </summary>
	private void GetRandomEnemyPosRot(out Vector3 position, out Quaternion rotation) {
		Camera view = Camera.main;
		float distance = (view.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)) - view.transform.position).magnitude + 1;

		rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
		position = player.transform.position - rotation * Vector3.right * distance;
	}
}
