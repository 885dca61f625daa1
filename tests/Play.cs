// Plays the game as the example's host does: a fresh engine with the example's levels, then the
// driver's own commands; and what a player sees or hears, and what the services received.
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Level(string level)
    {
        Application.Quit();
        Time.timeScale = 1;
        Handheld.Vibrations = 0;
        Chartboost.Log.Clear();
        Chartboost.Ready.Clear();
        UnityAnalytics.Log.Clear();
        PlayGamesPlatform.Instance.Log.Clear();
        PlayGamesPlatform.Instance.Steps.Clear();
        BannerView.Log.Clear();
        BannerView.Visible.Clear();
        InterstitialAd.Log.Clear();
        Scenes.Register();
        Application.LoadLevel(level);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    // The first game after the menu, as a player starts it; Game's Start has not run yet.
    public static Game StartGame()
    {
        Level("Menu");
        Run("wait 0.1", "click PlayButton");
        return Game.Instance;
    }

    // Past the countdown, with no waves: enemies come only where a test puts them.
    public static Game Playing(bool watchedRewardVideo = false)
    {
        var game = StartGame();
        GameManager.Instance.watchedRewardVideo = watchedRewardVideo;
        game.enemyDaySpawnInterval = game.enemyNightSpawnInterval = game.eliteEnemySpawnInterval = 1000;
        Run("wait 3.1");
        return game;
    }

    // An enemy at (x, y) heading for the player, in the game's list as a spawned one is.
    public static Enemy Place(GameObject prefab, float x, float y)
    {
        var enemy = ((GameObject)Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity)).GetComponent<Enemy>();
        enemy.transform.right = new Vector3(-x, -y);
        Game.Instance.GetEnemies().Add(enemy);
        return enemy;
    }

    public static void Kill(int count)
    {
        for (int i = 0; i < count; i++) Object.Destroy(Place(Game.Instance.enemyPrefab, 0, 5).gameObject);
        Run("wait 0.05");
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(1 / 60f);
    }

    public static void HitPlayer()
    {
        Place(Game.Instance.enemyPrefab, 0, 0);
        Run("wait 0.05");
    }

    public static AudioSource[] Audio { get { return GameObject.Find("MainCamera").GetComponents<AudioSource>(); } }
    public static int Heard(string clip) { return Audio.Sum(s => s.Played.Count(p => p.clip.name == clip)); }
    public static string Score { get { return GameObject.Find("lbl_score").GetComponent<Text>().text; } }
    public static int Count(string name) { return Engine.Live().Count(g => g.name == name); }
    public static bool Unlocked(string achievement) { return PlayGamesPlatform.Instance.Log.Contains("unlocked " + achievement); }
}
