using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Menu" scene: sets the menu state, so the next game counts its retries from 0, and shows the
/// menu banner until Play loads the game.
/// </summary>
public class Menu : MonoBehaviour {
	void Start() {
		GameManager.Instance.SetGameState(GameState.Menu);
		GoogleAds.ShowBanner(Constants.BANNER_MENU);

		GameObject.Find("PlayButton").GetComponent<Button>().onClick.AddListener(() => { OnPlay(); });
	}

	private void OnPlay() {
		GoogleAds.HideBanner(Constants.BANNER_MENU);
		Application.LoadLevel("Game");
	}
}
