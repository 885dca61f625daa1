// The host's part that Unity's editor would hold: the Menu and Game levels with the objects that the
// scripts find by name, the prefabs (built inactive) and the Resources. Art and sounds are blank.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] Sounds = { "music", "countdown", "gameover", "use_powerup", "gained_powerup", "lost_powerup" };

    public static void Register()
    {
        Engine.Levels["Menu"] = Menu;
        Engine.Levels["Game"] = Game;
        foreach (var sound in Sounds) Engine.Assets[sound] = new AudioClip { name = sound };
        Screen.SetResolution(640, 960, true);
    }

    static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

    static GameObject Prefab(string name, float radius)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        if (radius > 0) prefab.AddComponent<Collider2D>().radius = radius;
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }

    // First in each level: Game's Awake looks for it.
    static void MainCamera()
    {
        var camera = new GameObject("MainCamera");
        camera.SetActive(false);
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioSource>();
        var sizer = camera.AddComponent<CameraSizer>();
        sizer.cameras = new[] { camera.AddComponent<Camera>() };
        sizer.minSizePortrait = new Vector2(5, 8);
        sizer.maxSizePortrait = new Vector2(10, 16);
        sizer.minSizeLandscape = new Vector2(9, 6);
        sizer.maxSizeLandscape = new Vector2(16, 10);
        camera.SetActive(true);
    }

    public static void Menu()
    {
        MainCamera();
        Add<Button>("PlayButton");
        var tapToPlay = Add<Text>("lbl_tap_to_play");
        tapToPlay.text = "Tap to play";
        tapToPlay.gameObject.AddComponent<BlinkingText>();
        Add<Menu>("Menu");
    }

    public static void Game()
    {
        MainCamera();
        Add<SpriteRenderer>("background");
        new GameObject("GameOverHud");
        Add<Button>("RetryButton");
        Add<Button>("LeaderboardButton");
        Add<Button>("MainMenuButton");
        Add<Text>("lbl_score");
        var trigger = Add<Collider2D>("PowerupTrigger");
        trigger.radius = 1;
        trigger.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - 80, 80));

        var dayExplosion = Prefab("DayExplosion", 0);
        dayExplosion.GetComponent<SpriteRenderer>().color = Color.black;
        var nightExplosion = Prefab("NightExplosion", 0);

        var bullet = Prefab("Bullet", 0.1f);
        bullet.AddComponent<Rigidbody2D>();
        var shot = bullet.AddComponent<Bullet>();
        shot.speed = 600;
        shot.dayBulletSprite = new Sprite { name = "bullet_day" };
        shot.nightBulletSprite = new Sprite { name = "bullet_night" };
        shot.dayExplosionPrefab = dayExplosion;
        shot.nightExplosionPrefab = nightExplosion;

        var player = Prefab("Player", 0.5f);
        player.AddComponent<MyPlayer>().bulletPrefab = bullet;
        Engine.Assets["Player"] = player;

        var boost = new GameObject("ArmorPiercingBoost");
        boost.SetActive(false);
        var armorPiercing = boost.AddComponent<ArmorPiercingBulletsBoost>();
        armorPiercing.duration = 5;
        armorPiercing.boostStartSound = new AudioClip { name = "boost_start" };
        armorPiercing.boostStopSound = new AudioClip { name = "boost_stop" };

        var enemy = Prefab("Enemy", 0.4f);
        enemy.AddComponent<Rigidbody2D>();
        var normal = enemy.AddComponent<Enemy>();
        normal.minDaySpeed = 1.5f;
        normal.maxDaySpeed = 2.5f;

        var elite = Prefab("KillTrigger", 0.6f);
        elite.AddComponent<Rigidbody2D>();
        var eliteEnemy = elite.AddComponent<EliteEnemy>();
        eliteEnemy.baseScore = 5;
        eliteEnemy.availableDayBoosts.Add(boost);
        eliteEnemy.availableNightBoosts.Add(boost);

        var game = Add<Game>("Game");
        game.enemyPrefab = enemy;
        game.eliteEnemyPrefab = elite;
        game.dayExplosionPrefab = dayExplosion;
        game.nightExplosionPrefab = nightExplosion;
        game.preStartTime = 3;
        game.dayDuration = 20;
        game.nightDuration = 15;
        game.enemyDaySpawnInterval = 1.5f;
        game.enemyNightSpawnInterval = 1;
        game.eliteEnemySpawnInterval = 8;
        game.enemiesToGainPowerup = 5;
    }
}
