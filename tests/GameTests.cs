/*
 * Gameplay tests that drive the game as a player would, through the helpers in Play: each starts a
 * fresh level, moves simulated time with Run commands such as "wait", "touch" and "click", and
 * then checks the scene, the sounds the camera's audio sources played, and what the ad, analytics
 * and Play Games stubs logged. The engine and those logs are static and shared between tests,
 * which is why Play turns off parallel test runs for the assembly.
 */
using System.Collections.Generic;
using ChartboostSDK;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static Play;

public class GameTests
{
    static readonly PlayGamesPlatform Platform = PlayGamesPlatform.Instance;

    /// <summary>
    /// Enemy speed as the length of its Rigidbody2D velocity, taken through Vector3 because that is
    /// the type with a magnitude here.
    /// </summary>
    static float Speed(Enemy enemy) { return ((Vector3)enemy.GetComponent<Rigidbody2D>().velocity).magnitude; }

    [Fact]
    public void AGameStartsWithACountdown()
    {
        var game = StartGame();
        // The first game starts with NumRetries at 0; the menu before it holds -1.
        Assert.Equal(0, GameManager.Instance.NumRetries);
        Run("wait 0.1");
        Assert.True(game.GetPlayer().IsAlive());
        Assert.Null(GameObject.Find("GameOverHud"));
        Assert.Equal(1, Heard("countdown"));
        Assert.Contains(Constants.BANNER_COUNTDOWN, BannerView.Visible);
        // Timeline from the click: at 2.6 s nothing fires and no music plays, by 3.3 s both have
        // begun, so the countdown ends between the two; its banner outlasts it and is gone by 5.1
        // s.
        Run("wait 2.5");
        Assert.Equal(0, Count("Bullet") + Heard("music"));
        Run("wait 0.7");
        Assert.Equal(1, Heard("music"));
        Assert.NotEqual(0, Count("Bullet"));
        Assert.Contains(Constants.BANNER_COUNTDOWN, BannerView.Visible);
        Run("wait 1.8");
        Assert.DoesNotContain(Constants.BANNER_COUNTDOWN, BannerView.Visible);
    }

    [Fact]
    public void DaysTurnToNights()
    {
        var game = Playing();
        // Two-second day and night, and a fixed day speed of 2 so the night speed can be checked
        // exactly.
        game.dayDuration = game.nightDuration = 2;
        var prefab = game.enemyPrefab.GetComponent<Enemy>();
        prefab.minDaySpeed = prefab.maxDaySpeed = 2;
        Run("wait 2");
        Assert.Equal(DayCycle.NIGHT, game.GetCurrentDayCycle());
        // Placed 30 units up so it cannot reach the player and end the game during the test.
        var enemy = Place(game.enemyPrefab, 0, 30);
        Run("wait 1");
        Assert.Equal(Color.black, GameObject.Find("background").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, enemy.GetComponent<SpriteRenderer>().color);
        Assert.Equal("bullet_night", GameObject.Find("Bullet").GetComponent<SpriteRenderer>().sprite.name);
        // At night the same enemy moves at 2.8, 1.4 times its day speed of 2; back in the day it
        // returns to 2 and its colour to black.
        Assert.Equal(2.8, Speed(enemy), 3);
        Assert.False(Unlocked(Constants.ACHIEVEMENT_ROOKIE));
        Run("wait 1");
        Assert.Equal(DayCycle.DAY, game.GetCurrentDayCycle());
        Assert.Equal(2, Speed(enemy), 3);
        Assert.Equal(Color.black, enemy.GetComponent<SpriteRenderer>().color);
        Assert.True(Unlocked(Constants.ACHIEVEMENT_ROOKIE));
        Assert.False(Unlocked(Constants.ACHIEVEMENT_SURVIVOR));
        // Removed before the long wait so no enemy is left to reach the player; Playing's 1000 s
        // intervals keep new ones from spawning in those 40 s.
        Object.Destroy(enemy.gameObject);
        Run("wait 40");
        Assert.True(Unlocked(Constants.ACHIEVEMENT_SURVIVOR) && Unlocked(Constants.ACHIEVEMENT_WHERES_THE_CHALLENGE) && Unlocked(Constants.ACHIEVEMENT_KING_OF_THE_HILL));
    }

    [Fact]
    public void EnemiesComeFromAllSidesAtTheirIntervals()
    {
        var game = StartGame();
        // Set before Game's Start has run (see StartGame), so the shorter intervals are in place
        // before play begins.
        game.enemyDaySpawnInterval = 1;
        game.eliteEnemySpawnInterval = 2.5f;
        Run("wait 3", "wait 1.05");
        var enemy = Assert.Single(game.GetEnemies());
        // Viewport coordinates lie between 0 and 1 on screen, so any coordinate outside that range
        // means the enemy spawned off screen.
        Vector3 view = Camera.main.WorldToViewportPoint(enemy.transform.position);
        Assert.True(view.x < 0 || view.x > 1 || view.y < 0 || view.y > 1);
        Run("wait 1.5");
        Assert.Equal(2, Count("Enemy"));
        Assert.Equal(1, Count("KillTrigger"));
        foreach (var spawned in game.GetEnemies())
        {
            Vector3 toPlayer = game.GetPlayer().transform.position - spawned.transform.position;
            // right is a unit vector, so scaling it by the distance gives toPlayer only when it
            // points at the player: an enemy at (10, 0) with the player at the origin needs right
            // (-1, 0), and the difference is then 0.
            Assert.Equal(0, (spawned.transform.right * toPlayer.magnitude - toPlayer).magnitude, 2);
            Assert.InRange(Speed(spawned), 1.5, 2.5);
        }
        // With the multiplier at 0.5 the next 1.05 s must bring the count from 2 to 5, more than
        // one spawn per second could.
        game.SetEnemySpawnIntervalMultiplier(0.5f);
        Run("wait 1.05");
        Assert.Equal(5, Count("Enemy"));
    }

    [Fact]
    public void BulletsKillEnemiesAndLeaveWithTheView()
    {
        var game = Playing();
        var enemy = Place(game.enemyPrefab, 0, 4);
        // The touch at screen (320, 900) must leave the player facing straight up, right.y equal
        // to 1 to three places, toward the enemy at (0, 4).
        Run("touch 320 900");
        Assert.Equal(1, game.GetPlayer().transform.right.y, 3);
        Run("wait 1");
        Assert.True(enemy == null);
        Assert.Empty(game.GetEnemies());
        Assert.Equal(1, Count("DayExplosion"));
        Run("wait 3");
        // Firing goes on, yet only 1 to 4 bullets exist after 3 more seconds, so bullets that
        // leave the view are removed.
        Assert.InRange(Count("Bullet"), 1, 4);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APlainBulletDiesOnItsFirstHitAPiercingOneGoesOn(bool boosted)
    {
        var game = Playing();
        game.GetPlayer().fireInterval = 0.5f;
        if (boosted) game.GetPlayer().AddBoost(game.eliteEnemyPrefab.GetComponent<EliteEnemy>().availableDayBoosts[0]);
        var first = Place(game.enemyPrefab, 0, 2);
        var second = Place(game.enemyPrefab, 0, 3);
        // Both enemies stand still at 2 and 3 units up, one behind the other on the bullet's path.
        first.SetSpeedMultiplier(0);
        second.SetSpeedMultiplier(0);
        Run("touch 320 900");
        // Steps single frames, at most 60 (one second at 1/60 s), and stops on the frame the first
        // enemy dies.
        for (int i = 0; i < 60 && first != null; i++) Frames(1);
        Run("wait 0.15");
        Assert.True(first == null);
        Assert.Equal(boosted, second == null);
    }

    [Fact]
    public void TappingAnEliteGivesABoostAndNoScore()
    {
        var game = Playing();
        Place(game.eliteEnemyPrefab, -3, -3);
        var tapped = Place(game.eliteEnemyPrefab, 3, 3);
        Run("wait 0.05");
        Vector3 view = Camera.main.WorldToViewportPoint(tapped.transform.position);
        // Screen pixels are the viewport point times the screen size; one frame then shows the
        // tap's effect at once.
        Engine.Touch(new Vector3(view.x * Screen.width, view.y * Screen.height));
        Frames(1);
        Assert.Equal(1, Heard("boost_start"));
        Assert.True(tapped == null);
        Assert.Equal(1, Count("KillTrigger"));
        HitPlayer();
        // The score of 0 after the tap shows that tapping an elite does not score, though Reaper
        // still gets one step.
        Assert.Equal("You Scored 0", Score);
        Assert.Equal(1, Platform.Steps[Constants.ACHIEVEMENT_REAPER]);
    }

    [Fact]
    public void ABoostRunsForItsDurationAndTheSameBoostRestartsIt()
    {
        var game = Playing();
        var boost = game.eliteEnemyPrefab.GetComponent<EliteEnemy>().availableDayBoosts[0];
        game.GetPlayer().AddBoost(boost);
        Run("wait 3");
        // Added at 0 s and again at 3 s: without the restart it would end by about 5 s, inside the
        // 4.9 s wait, but boost_stop comes only between 7.9 and 8.1 s, 5 s after the second add,
        // and boost_start plays just once.
        game.GetPlayer().AddBoost(boost);
        Run("wait 4.9");
        Assert.Equal(1, Heard("boost_start"));
        Assert.Equal(0, Heard("boost_stop"));
        Run("wait 0.2");
        Assert.Equal(1, Heard("boost_stop"));
    }

    [Fact]
    public void DayKillsChargeTheBombUpToTheMaximum()
    {
        var game = Playing();
        // Two kills per charge; each enemy that Kill places and destroys counts as one.
        game.enemiesToGainPowerup = 2;
        Kill(1);
        Assert.Equal(0, game.GetPowerupCharges());
        Kill(1);
        Assert.Equal(1, game.GetPowerupCharges());
        Assert.Equal(1, Heard("gained_powerup"));
        Assert.False(Unlocked(Constants.ACHIEVEMENT_COLLECTOR));
        // Six more kills would make three more charges, four in all, but the count stops at 3, and
        // reaching it unlocks Collector.
        Kill(6);
        Assert.Equal(3, game.GetPowerupCharges());
        Assert.True(Unlocked(Constants.ACHIEVEMENT_COLLECTOR));
        // A day of length 0 turns to night within the 0.05 s wait; the night kills that follow add
        // no charge even with the maximum raised to 4.
        game.dayDuration = 0;
        Run("wait 0.05");
        Kill(1);
        game.maxPowerupCharges = 4;
        Kill(2);
        Assert.Equal(3, game.GetPowerupCharges());
    }

    [Fact]
    public void TheSmartBombClearsTheWidenedView()
    {
        var game = Playing(watchedRewardVideo: true);
        game.enemiesToGainPowerup = 2;
        var near = Place(game.enemyPrefab, 0, 4);
        // At x 5.5 the enemy still falls to the bomb but at x 7 it does not, so the bomb's reach
        // ends between them.
        var edge = Place(game.enemyPrefab, 5.5f, 0);
        var far = Place(game.enemyPrefab, 7, 0);
        Run("wait 0.05", "touch PowerupTrigger");
        Assert.True(near == null && edge == null);
        Assert.False(far == null);
        Assert.Equal(2, Count("DayExplosion"));
        Assert.Equal(1, Heard("use_powerup"));
        Assert.Equal(1, Handheld.Vibrations);
        // With no charge left a second touch does nothing: no sound, and the far enemy lives.
        Run("touch PowerupTrigger");
        Assert.False(far == null);
        Assert.Equal(0, game.GetPowerupCharges());
        Assert.Equal(1, Heard("use_powerup"));
        HitPlayer();
        Assert.Equal("You Scored 2", Score);
    }

    [Theory]
    [InlineData(24, false)]
    [InlineData(25, true)]
    public void ArmageddonTakesTwentyFiveKillsInOneBomb(int enemies, bool unlocked)
    {
        var game = Playing(watchedRewardVideo: true);
        // All placed at the same point; 24 kills in one bomb are not enough and 25 are.
        for (int i = 0; i < enemies; i++) Place(game.enemyPrefab, 0, 4);
        Run("touch PowerupTrigger");
        Assert.Equal(unlocked, Unlocked(Constants.ACHIEVEMENT_ARMAGEDDON));
    }

    [Fact]
    public void AnEnemyReachingThePlayerCostsAChargeOrTheGame()
    {
        var game = Playing(watchedRewardVideo: true);
        // Starts with the reward-video charge; Kill(2) stays under the three kills a new charge
        // needs.
        game.enemiesToGainPowerup = 3;
        Kill(2);
        // The hit costs the charge instead of the game and clears every enemy.
        HitPlayer();
        Assert.Empty(game.GetEnemies());
        Assert.True(game.GetPlayer().IsAlive());
        Assert.Equal(0, game.GetPowerupCharges());
        Assert.Equal(1, Heard("lost_powerup"));
        // Two kills before the hit plus this one make 3, yet no charge comes, so the kills before
        // the hit no longer count toward one.
        Kill(1);
        Assert.Equal(0, game.GetPowerupCharges());
        game.dayDuration = game.nightDuration = 0;
        Run("wait 0.5");
        Assert.True(Unlocked(Constants.ACHIEVEMENT_KING_OF_THE_HILL));
        Assert.False(Unlocked(Constants.ACHIEVEMENT_WHERES_THE_CHALLENGE));
        HitPlayer();
        Assert.False(game.GetPlayer().IsAlive());
        Assert.True(game.IsGameOver());
    }

    [Fact]
    public void GameOverShowsAndReportsTheScore()
    {
        var game = Playing();
        Place(game.enemyPrefab, 0, 4);
        Run("touch 320 900", "wait 1");
        Kill(1);
        HitPlayer();
        // Audio[1] is the music source, muted at game over; a timeScale of 0 pauses the game.
        Assert.True(Audio[1].mute);
        Assert.Equal(1, Heard("gameover"));
        Assert.Equal("You Scored 1", Score);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("score 1 posted to " + Constants.LEADERBOARD_ID, Platform.Log);
        Assert.Equal(2, Platform.Steps[Constants.ACHIEVEMENT_REAPER]);
        Assert.Contains("GameOver days_survived=0 nights_survived=0 score=1 smart_bombs_used=0", UnityAnalytics.Log);
        // No Chartboost ad on the first game over, where NumRetries is 0.
        Assert.Empty(Chartboost.Log);
    }

    [Fact]
    public void GameOverAdsComeOnTheFirstRetryAndEveryThird()
    {
        Playing();
        var withAd = new List<int>();
        // Records at which retry count a game over brought a Chartboost entry: the first retry and
        // then every third, giving 1, 3 and 6.
        for (int retries = 0; retries <= 6; retries++)
        {
            int before = Chartboost.Log.Count;
            HitPlayer();
            if (Chartboost.Log.Count > before) withAd.Add(retries);
            Run("click RetryButton", "wait 0.05");
        }
        Assert.Equal(new[] { 1, 3, 6 }, withAd);
        Assert.Equal(new[] { "rewarded video watched Default" }, new HashSet<string>(Chartboost.Log));
    }

    [Fact]
    public void AnInterstitialShowsOnceARewardedVideoFailedToLoad()
    {
        Playing();
        HitPlayer();
        Run("click RetryButton", "wait 0.05");
        // Taking the rewarded video out of Ready and asking for it anyway makes this request fail;
        // the next game over then shows an interstitial at the Game Over location instead.
        Chartboost.Ready.Remove("rewarded video Default");
        Chartboost.showRewardedVideo(CBLocation.Default);
        HitPlayer();
        Assert.Contains("interstitial shown Game Over", Chartboost.Log);
    }

    [Fact]
    public void GameOverButtons()
    {
        Playing();
        HitPlayer();
        Run("click LeaderboardButton");
        Assert.Contains("board shown " + Constants.LEADERBOARD_ID, Platform.Log);
        // Retrying shows one interstitial, unpauses time, and restarts without a countdown but
        // with music.
        Run("click RetryButton", "wait 0.1");
        Assert.Single(InterstitialAd.Log);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Heard("countdown"));
        Assert.Equal(1, Heard("music"));
        HitPlayer();
        // Leaving for the menu shows a second interstitial and also resets timeScale to 1; playing
        // from the menu brings the countdown back.
        Run("click MainMenuButton");
        Assert.Equal("Menu", Engine.Level);
        Assert.Equal(2, InterstitialAd.Log.Count);
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.1", "click PlayButton", "wait 0.1");
        Assert.Equal(1, Heard("countdown"));
    }

    [Fact]
    public void AWatchedRewardedVideoGivesTheNextGameOneCharge()
    {
        Playing();
        HitPlayer();
        // The game over at 0 retries has no ad; the one at retry 1 has the watched rewarded video,
        // so the game after it starts with a charge.
        Run("click RetryButton", "wait 0.05");
        HitPlayer();
        Run("click RetryButton", "wait 0.05");
        Assert.Equal(1, Game.Instance.GetPowerupCharges());
        // The first hit spends that charge and the second ends the game; retry 2 is not an ad
        // retry, so the next game starts with none.
        HitPlayer();
        HitPlayer();
        Run("click RetryButton", "wait 0.05");
        Assert.Equal(0, Game.Instance.GetPowerupCharges());
    }
}
