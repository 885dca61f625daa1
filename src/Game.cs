/*
 * Runs one round of play and is reached by other scripts through Instance. Start finds the scene
 * objects, spawns the player and wires the buttons and collision callback. Each frame Update
 * advances a pre-start countdown, then starts music and firing once. It then drives the day/night
 * cycle, sweeps destroyed enemies, spawns new ones and checks for smart-bomb taps. When the player
 * dies, HandleGameOver freezes time, shows the HUD and reports results; buttons reload a scene to
 * retry or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;
using ChartboostSDK;
using System.Collections.Generic;

public partial class Game : MonoBehaviour {
    // VARS
    GameManager GM;
    /// <summary>
    /// Holds every spawned enemy; entries turn null once another script destroys them, and
    /// CleanUpEnemies counts and removes those.
    /// </summary>
    private List<Enemy> enemies = new List<Enemy>();
    private SpriteRenderer background;
    private MyPlayer player;

    public GameObject enemyPrefab;
    public GameObject eliteEnemyPrefab;

    public int dayDuration = 24; // Seconds per Day
    public int nightDuration = 24; // Seconds per Night
    private DayCycle currentDayCycle;
    private float dayCycleTimer;
    /// <summary>
    /// Fade progress of the background, from 0 to 1; Start sets it to the end so the first day
    /// opens fully white.
    /// </summary>
    private float cameraLerpTimer;
    private float cameraLerpDuration = 1.0f;

    private int score;
    private int enemiesKilled;
    private int nightsPassed; // At the end of the night
    private int daysPassed; // At the end of a day
    private bool powerupsExepnded; // If a player used the smart bomb during the game
    private int powerupsUsed;

    public int maxPowerupCharges = 3;
    /// <summary>
    /// Limited by maxPowerupCharges; enemiesCharged counts day kills toward the next charge.
    /// </summary>
    private int powerupCharges;
    public int enemiesToGainPowerup = 20;
    private int enemiesCharged;

    private float enemySpawnTimer;
    public float enemyDaySpawnInterval;
    public float enemyNightSpawnInterval;

    private float eliteEnemySpawnTimer;
    public float eliteEnemySpawnInterval;

    public float preStartTime; // Countdown
    private float preStartTimer = 0; // Time it took from entering the game to playing
    private bool hasStarted = false;
    private bool isGameOver = false;
    private GameObject gameOverHud;

    /// <summary>
    /// Scales the normal spawn interval. With an interval of 2 and a multiplier of 0.5, an enemy
    /// spawns about every second.
    /// </summary>
    private float enemySpawnIntervalMultiplier = 1;

	public GameObject dayExplosionPrefab;
	public GameObject nightExplosionPrefab;

	// Don't do this but I need to set the Chartboost onRewardedVideo callbacks, this bool will be set in onFailedToLoadRewardedVideo
	private bool displayInterstatialAd = false;
	// END OF VARS

	private static Game _instance;
	/// <summary>
	/// Holds the Game whose Awake ran last; it is null before any has run.
	/// </summary>
	public static Game Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops a disabled or destroyed Game from
	/// receiving ad callbacks.
	/// </summary>
	private void OnEnable() { // Chartboost  event handlers
		Chartboost.didCompleteRewardedVideo += OnCompletedRewardVideo;
		Chartboost.didFailToLoadRewardedVideo += OnFailedToLoadRewardedVideo;
	}

	private void OnDisable() {
		Chartboost.didCompleteRewardedVideo -= OnCompletedRewardVideo;
		Chartboost.didFailToLoadRewardedVideo -= OnFailedToLoadRewardedVideo;
	}

    private void Awake() {
		// Set in Awake so other scripts can reach the game from their own Start.
		_instance = this;
        GM = GameManager.Instance;
        GM.OnStateChange += HandleOnStateChange;

		// Each load of this scene adds one to GM.NumRetries, which Start and HandleGameOver read
		// to decide on ads.
		GM.SetGameState(GameState.Game);
		AudioManager.Instance.Initialize();
    }

    void Start() {
	    // The countdown banner appears only when NumRetries is 0 or less; it is hidden two seconds
	    // after the countdown ends, or at game over.
	    if (GameManager.Instance.NumRetries <= 0) {
		    GoogleAds.ShowBanner(Constants.BANNER_COUNTDOWN);
	    }
		background = GameObject.Find("background").GetComponent<SpriteRenderer>();

		player = (Instantiate(Resources.Load("Player")) as GameObject).GetComponent<MyPlayer>();

        gameOverHud = GameObject.Find("GameOverHud");

		// GameObject.Find returns only active objects, so the HUD and these buttons must be active
		// in the scene; the HUD is hidden after they are looked up.
		GameObject.Find("RetryButton").GetComponent<Button>().onClick.AddListener(() => { OnRetry(); });
		GameObject.Find("LeaderboardButton").GetComponent<Button>().onClick.AddListener(() => { OnLeaderboard(); });
		GameObject.Find("MainMenuButton").GetComponent<Button>().onClick.AddListener(() => { OnQuit(); });

        gameOverHud.SetActive(false);

        EnemyPlayerCollisonDelegate collisionHandler = new EnemyPlayerCollisonDelegate(OnEnemyPlayerCollision);
        player.collisonCallback = collisionHandler;

		cameraLerpTimer = cameraLerpDuration;

		// Used when retrying (Game -> Game)
		if (GameManager.Instance.IgnoreCountdown) {
			// On a retry the timer jumps to the end of the countdown, so play starts on the first
			// frame.
			preStartTimer = preStartTime;
		}else {
			// Play countdown sound
			AudioManager.Instance.PlaySFX(GameManager.Instance.countdownSound, 1.0f);
		}

		// A rewarded video finished in an earlier round grants one charge; the flag is cleared so
		// the charge is given only once.
		if (GameManager.Instance.watchedRewardVideo) {
			GameManager.Instance.watchedRewardVideo = false;
			powerupCharges = 1;
		}

		// Ads are cached ahead of time so they can be shown at game over.
		Chartboost.cacheInterstitial(CBLocation.GameOver);
		Chartboost.cacheRewardedVideo(CBLocation.Default);
    }
	
    void Update() {
		if (isGameOver == false) {
			// Game is On
            preStartTimer += Time.deltaTime;
            if (preStartTimer >= (preStartTime + 2)) {
                GoogleAds.HideBanner(Constants.BANNER_COUNTDOWN);
            }

            // Check if player is alive
            if (!player.IsAlive()) {
				// HandleGameOver sets isGameOver, so it runs only once per round.
				HandleGameOver();
            }else if(preStartTimer >= preStartTime) {
				// hasStarted keeps HandleStartGame to the first frame after the countdown.
				if (!hasStarted) {
					hasStarted = true;
					HandleStartGame();
				}

				UpdateDayCycle();

                CleanUpEnemies();
                SpawnEnemy();
				CheckPowerupUsage();
			}
		}
    }

    private void UpdateDayCycle() {
        dayCycleTimer += Time.deltaTime;
        if (currentDayCycle == DayCycle.DAY) {
			// With cameraLerpTimer rising from 0 to 1, the background fades from black to white
			// after day begins; the night branch fades it back.
			background.color = Color.Lerp(Color.black, Color.white, cameraLerpTimer);
			if (dayCycleTimer > dayDuration) {
				// Switch to night
				currentDayCycle = DayCycle.NIGHT;
				cameraLerpTimer = 0;
				// Resetting to 0 drops the fraction of a frame that overshot the duration.
				dayCycleTimer = 0;
				++daysPassed;
			}
		} else {
			background.color = Color.Lerp(Color.white, Color.black, cameraLerpTimer);
			if (dayCycleTimer > nightDuration) {
				// Switch to day
				currentDayCycle = DayCycle.DAY;
				cameraLerpTimer = 0;
				dayCycleTimer = 0;
				++nightsPassed;

				// When changing to DayCycle.DAY
				// Recalculate the speed
				foreach (var enemy in enemies) {
					enemy.CalcualteBaseSpeed();
				}
			}
		}

		// Fade in/out
		cameraLerpTimer += Time.deltaTime * (1 / cameraLerpDuration);
		cameraLerpTimer = Mathf.Clamp(cameraLerpTimer, 0, 1);

		// Achievements
		if (nightsPassed == Constants.ACHIEVEMENT_ROOKIE_NIGHTS) {
			GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_ROOKIE);
		}
		// This requires that no charge has been spent, either by a bomb or by losing a charge in a
		// collision.
		if (nightsPassed == Constants.ACHIEVEMENT_WHERES_THE_CHALLENGE_NIGHTS && !powerupsExepnded) {
			GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_WHERES_THE_CHALLENGE);
		}
		if (nightsPassed == Constants.ACHIEVEMENT_SURVIVOR_NIGHTS) {
			GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_SURVIVOR);
		}
		if (nightsPassed == Constants.ACHIEVEMENT_KING_OF_THE_HILL_NIGHTS) {
			GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_KING_OF_THE_HILL);
		}
	}

    private void SpawnEnemy() {
        enemySpawnTimer += Time.deltaTime;
        eliteEnemySpawnTimer += Time.deltaTime;

        float interval = currentDayCycle == DayCycle.DAY ? enemyDaySpawnInterval : enemyNightSpawnInterval;
        // Day and night intervals differ, and boosts scale them; each spawn resets the timer to 0.
        if (enemySpawnTimer > interval * enemySpawnIntervalMultiplier) {
			// Spawn Normal Enemy
			Vector3 position;
			Quaternion rotation;
			GetRandomEnemyPosRot(out position, out rotation);

            var goEnemy = Instantiate(enemyPrefab, position, rotation) as GameObject;
            enemies.Add(goEnemy.GetComponent<Enemy>());
            enemySpawnTimer = 0;
        }

        // Elite spawns follow their own interval, unaffected by the cycle or the multiplier.
        if (eliteEnemySpawnTimer >= eliteEnemySpawnInterval) {
			// Spawn Elite Enemy
			Vector3 position;
			Quaternion rotation;
			GetRandomEnemyPosRot(out position, out rotation);

			var goEnemy = Instantiate(eliteEnemyPrefab, position, rotation) as GameObject;
            enemies.Add(goEnemy.GetComponent<Enemy>());
            eliteEnemySpawnTimer = 0;
        }
    }

    // Cleaning up non-existing & dead gameObjects
	private void CleanUpEnemies(bool onlyDead = true, bool byBomb = false) {
		// In the default mode, this only removes entries whose objects were destroyed elsewhere,
		// counting each as a non-bomb kill; Bullet has already scored them. With onlyDead false,
		// every live enemy is also scored and destroyed here. byBomb limits that to enemies near
		// the viewport and keeps those kills from charging the power-up.
		int killCount = 0;
        // Iterating backwards lets RemoveAt drop entries without skipping the next one.
        for (int i = enemies.Count - 1; i >= 0; --i) {
            var enemy = enemies[i];

			// Unity's == null is also true for destroyed objects, which is how kills made
			// elsewhere are detected.
			if (enemy == null) {
				HandleKilledEnemy(false);
				enemies.RemoveAt (i);
			} else if (!onlyDead) {
				// Cleanup enemies close to player
				if (byBomb) {
					// Smart bomb effect is done herer
					Vector3 viewportpoint = Camera.main.WorldToViewportPoint(enemy.transform.position);
					// The margin extends 0.15 past each edge, so x = -0.1 is still killed while x
					// = 1.2 is skipped.
					if ((viewportpoint.x < -0.15) || (viewportpoint.x > 1.15) || (viewportpoint.y < -0.15) || (viewportpoint.y > 1.15)) {
						// Don't kill enemies outside of the viewport
						continue;
					}

					// killCount covers only this bomb, so the unlock is called on the 25th kill
					// and on each one after it.
					if (++killCount >= Constants.ACHIEVEMENT_ARMAGEDDON_KILLS) {
						GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_ARMAGEDDON);
					}
				}

				GameObject particalGo = currentDayCycle == DayCycle.DAY ? dayExplosionPrefab : nightExplosionPrefab;
				GameObject.Instantiate(particalGo, enemy.gameObject.transform.position, Quaternion.identity);

                score += enemy.GetScoreValue();
                Destroy(enemy.gameObject);

				HandleKilledEnemy(byBomb);
                enemies.RemoveAt(i);
            }
        }
    }

	private void HandleKilledEnemy(bool byBomb) {
		// Score Count
		++enemiesKilled;

		// Powerup Count
		if (currentDayCycle == DayCycle.DAY && !byBomb) {
            // The cap keeps enemiesCharged from exceeding enemiesToGainPowerup. Night kills and
            // bomb kills still count in enemiesKilled but never charge.
            enemiesCharged = Mathf.Min(enemiesCharged + 1, enemiesToGainPowerup);
        }

		// PowerUpCharge
        if (enemiesCharged >= enemiesToGainPowerup) {
            // With the default of 20, the 20th charging kill resets the counter and adds a charge,
            // up to maxPowerupCharges.
            enemiesCharged = 0;

            AudioManager.Instance.PlaySFX(GameManager.Instance.gainedPowerupSound, 1.0f);
            powerupCharges = Mathf.Min(powerupCharges + 1, maxPowerupCharges);

			// The achievement uses the fixed count 3, not maxPowerupCharges.
			if (powerupCharges >= 3) {
				GooglePlay.UnlockAchievement(Constants.ACHIEVEMENT_COLLECTOR);
			}
        }
	}

    // Powerup
    private void CheckPowerupUsage() {
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // GameManager skips this collider when recording LastTouchLocation.
            if (hit.collider && hit.collider.name == "PowerupTrigger") {
                // UseSmartBomb!
                UsePowerup();
            }
        }
    }

    private void UsePowerup() {
        // Without a charge, the tap does nothing.
        if (powerupCharges > 0) {
            ++powerupsUsed;
            --powerupCharges;
            powerupsExepnded = true;

            // Kill Enemies within view that are close to the player
			CleanUpEnemies(false, true);

            AudioManager.Instance.PlaySFX(GameManager.Instance.usePowerupSound, 1.0f);
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// A collision resets kill progress and removes one charge, never going below zero; it marks
    /// charges as expended only if one was held.
    /// </summary>
    private void OnEnemyPlayerCollision() {
        enemiesCharged = 0;
        powerupsExepnded = powerupCharges > 0 ? true : powerupsExepnded;
        powerupCharges = Mathf.Max(powerupCharges - 1, 0);
        AudioManager.Instance.PlaySFX(GameManager.Instance.lostPowerupSound, 1.0f);
    }

    private void HandleStartGame() {
		player.canFire = true;

        AudioManager.Instance.PlayMusic(GameManager.Instance.music, true);
	}

    private void HandleGameOver() {
		// With GAME_OVER_AD_INTERVAL 3, ads appear at the game over of rounds where NumRetries is
		// 1, 3, 6, 9 and so on.
		if (GameManager.Instance.NumRetries == 1 || (GameManager.Instance.NumRetries > 0 && GameManager.Instance.NumRetries % Constants.GAME_OVER_AD_INTERVAL == 0)) {
			// Show ad
			if (displayInterstatialAd) {
				Chartboost.showInterstitial(CBLocation.GameOver);
			}else {
				Chartboost.showRewardedVideo(CBLocation.Default);
			}
		}


        isGameOver = true;
        // Update stops here, so a countdown banner still up is hidden now.
        GoogleAds.HideBanner(Constants.BANNER_COUNTDOWN);

        AudioManager.Instance.MuteMusic();
        AudioManager.Instance.PlaySFX(GameManager.Instance.gameOverSound, 1.0f);

        gameOverHud.SetActive(true);
        GameObject.Find("lbl_score").GetComponent<Text>().text = "You Scored " + score;
        // Freezing time stops the deltaTime-driven timers and physics; OnRetry and OnQuit restore
        // it before loading.
        Time.timeScale = 0.0f;

        GooglePlay.PostToLeaderboard(score);
        // Adds this round's total kills to the incremental achievement.
        GooglePlay.IncrementAchievement(Constants.ACHIEVEMENT_REAPER, enemiesKilled);

		string eventName = "GameOver";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("days_survived", daysPassed);
		eventData.Add("nights_survived", nightsPassed);
		eventData.Add("score", score);
		eventData.Add("smart_bombs_used", powerupsUsed);
		UnityAnalytics.CustomEvent(eventName, eventData);
	}

	// Chartboost
	private void OnCompletedRewardVideo(CBLocation location, int reward) {
		// Stored on the persistent GameManager so that the next Game.Start grants a charge.
		GameManager.Instance.watchedRewardVideo = true;
	}

	private void OnFailedToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		displayInterstatialAd = true;
	}

	// GET & SET
	public int GetPowerupCharges() {
        return powerupCharges;
    }

    public DayCycle GetCurrentDayCycle() {
        return currentDayCycle;
    }

    public bool IsGameOver() {
        return isGameOver;
    }

    // BUTTONS
    private void OnRetry() {
        GoogleAds.CreateInterstitial(Constants.BANNER_INTERSTITIAL_GAME_OVER);

		Time.timeScale = 1.0f;
		// Tells the reloaded Game to skip the countdown; OnQuit clears it so the next round from
		// the menu counts down.
		GameManager.Instance.IgnoreCountdown = true;
        Application.LoadLevel("Game");
    }

    private void OnLeaderboard() {
        GooglePlay.ShowLeaderboard();
    }

    private void OnQuit() {
        GoogleAds.CreateInterstitial(Constants.BANNER_INTERSTITIAL_GAME_OVER);

		Time.timeScale = 1.0f;
		GameManager.Instance.IgnoreCountdown = false;
        Application.LoadLevel("Menu");
    }

    // BOOSTS
    public void SetEnemySpawnIntervalMultiplier(float multiplier) {
        enemySpawnIntervalMultiplier = multiplier;
    }

    public List<Enemy> GetEnemies() {
        // Returns the live list itself, so callers see and change the same enemies Game iterates.
        return enemies;
    }

    public MyPlayer GetPlayer() {
        return player;
    }

    public void IncreaseScore(int value) {
        score += value;
    }

    // CallBack
    public void HandleOnStateChange() {

    }
}
