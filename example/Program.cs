// The host's driver: reads commands from standard input, one a line, runs frames of 1/60 s and hands
// in touches and clicks; after each it prints what a player sees and what the services received.
//   wait S | touch X Y | touch NAME | click NAME | screen W H | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;

public static class Program
{
    const float FrameLength = 1 / 60f;
    static readonly Dictionary<object, int> printed = new Dictionary<object, int>();

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine(line + " -> " + Run(line));
            if (line.Trim() == "quit") return;
        }
    }

    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Engine.Frame(FrameLength);
                break;
            case "touch":
                Vector3 point;
                if (words.Length == 3) point = new Vector3(Number(words[1]), Number(words[2]));
                else
                {
                    var target = GameObject.Find(words[1]);
                    if (target == null) return "no " + words[1] + " to touch";
                    Vector3 viewport = Camera.main.WorldToViewportPoint(target.transform.position);
                    point = new Vector3(viewport.x * Screen.width, viewport.y * Screen.height);
                }
                Engine.Touch(point);
                Engine.Frame(FrameLength);
                break;
            case "click":
                var button = GameObject.Find(words[1]);
                if (button == null || button.GetComponent<Button>() == null) return "no button " + words[1];
                button.GetComponent<Button>().onClick.Invoke();
                break;
            case "screen":
                Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), true);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                return "unknown command; try wait S, touch X Y, touch NAME, click NAME, screen W H or quit";
        }
        return Seen() + Received();
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static string Seen()
    {
        var seen = Engine.Level ?? "quit";
        var game = Game.Instance;
        if (game != null && game.GetPlayer() != null)
        {
            seen += ", " + game.GetCurrentDayCycle() + ", bombs " + game.GetPowerupCharges() + ", enemies " + game.GetEnemies().Count(e => e != null);
            seen += game.GetPlayer().IsAlive() ? ", player alive" : ", player dead";
            if (GameObject.Find("GameOverHud") != null) seen += ", \"" + GameObject.Find("lbl_score").GetComponent<Text>().text + "\"";
        }
        return seen;
    }

    static string Received()
    {
        var heard = Camera.main == null ? new AudioSource[0] : Camera.main.GetComponents<AudioSource>();
        var news = heard.SelectMany(s => Since(s, s.Played.Select(p => "sound " + p.clip.name)))
            .Concat(Since(Chartboost.Log, Chartboost.Log))
            .Concat(Since(UnityAnalytics.Log, UnityAnalytics.Log))
            .Concat(Since(PlayGamesPlatform.Instance.Log, PlayGamesPlatform.Instance.Log))
            .Concat(Since(BannerView.Log, BannerView.Log))
            .Concat(Since(InterstitialAd.Log, InterstitialAd.Log))
            .ToList();
        return news.Count == 0 ? "" : " | " + string.Join("; ", news);
    }

    // What was added to a record since it was last printed.
    static IEnumerable<string> Since(object record, IEnumerable<string> entries)
    {
        var all = entries.ToList();
        int from;
        printed.TryGetValue(record, out from);
        printed[record] = all.Count;
        return all.Skip(from);
    }
}
