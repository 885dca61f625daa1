/*
 * Keeps a single persistent manager that is found in the scene or created on first access and kept
 * across scene loads. Awake loads the shared audio clips and starts analytics. It tracks the game
 * state and a retry count that Game reads for ads and banners, the reward-video flag, and the last
 * touch position.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class GameManager : MonoBehaviour {
	private static GameManager _instance = null;
	
	public GameState gameState { get; private set; }
	public event OnStateChangeHandler OnStateChange;
	
	// Sound & music
	[HideInInspector] public AudioClip music;
	[HideInInspector] public AudioClip countdownSound;
	[HideInInspector] public AudioClip gameOverSound;
	[HideInInspector] public AudioClip usePowerupSound;
	[HideInInspector] public AudioClip gainedPowerupSound;
	[HideInInspector] public AudioClip lostPowerupSound;

	public bool watchedRewardVideo;

	public Vector3 LastTouchLocation { get; private set; }

	public bool IgnoreCountdown { get; set; }
	public int NumRetries { get; private set; }
	
	public static GameManager Instance {
		get {
			if(_instance == null) {
				// If one already exists in the scene it is reused; otherwise an object named
				// _gamemanager is created to host it.
				_instance = (GameManager) FindObjectOfType(typeof(GameManager));
				if (_instance == null) {
					GameObject container = new GameObject("_gamemanager");
					_instance = container.AddComponent<GameManager>();
				}

				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	
	void Awake() {
		// Clips are loaded from Resources by name; a missing clip leaves its field null.
		music = Resources.Load("music") as AudioClip;
		countdownSound = Resources.Load("countdown") as AudioClip;
		gameOverSound = Resources.Load("gameover") as AudioClip;
		usePowerupSound = Resources.Load("use_powerup") as AudioClip;
		gainedPowerupSound = Resources.Load("gained_powerup") as AudioClip;
		lostPowerupSound = Resources.Load("lost_powerup") as AudioClip;

		UnityAnalytics.StartSDK(Constants.UNITY_ANALYTICS_ID);
	}

	void OnApplicationQuit() {
		GoogleAds.DestroyAllAds();
	}

	void Update() {
		// Track out last touch which is used for
		// UIButtons onSomething callbacks
		if (Input.GetMouseButton(0)) {
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // Taps on the power-up button are ignored so that LastTouchLocation keeps the last
            // other touch, in screen pixels.
            if (hit.collider == null || (hit.collider != null && hit.collider.name != "PowerupTrigger")) {
                LastTouchLocation = Input.mousePosition;
            }
		}
	}
	
	// Set the gameState and call all registered event listeners.
	public void SetGameState(GameState gameState) {
		// Any non-game state sets -1, so the first Game after the menu makes it 0 and each retry
		// adds one.
		if (gameState == GameState.Game) {
			// We are starting the game, so increment the counter
			NumRetries++;
		}else {
			// Reset numRetries as we dont count retries from the main menu
			NumRetries = -1;
		}

		this.gameState = gameState;
		// Listeners run after the new state is stored, so they read the updated value.
		if (OnStateChange != null)
			OnStateChange();
	}
	
	public static bool isActive {
		// This does not create the manager, unlike Instance.
		get { return _instance != null; }
	}
}
