/*
 * Tests of the parts around gameplay: the menu's banner and Play button, the GameManager kept
 * across scenes, the AudioManager's two sources, the blinking label, the camera's fit to the
 * screen with its zoom and gizmos, and an app-state client that refuses every call.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PartsTests
{
    [Fact]
    public void TheMenuShowsItsBannerUntilPlay()
    {
        Level("Menu");
        Run("wait 0.1");
        // Before any game NumRetries is -1; the first game makes it 0.
        Assert.Equal(-1, GameManager.Instance.NumRetries);
        Assert.Contains(Constants.BANNER_MENU, BannerView.Visible);
        Run("click PlayButton");
        Assert.Equal("Game", Engine.Level);
        Assert.DoesNotContain(Constants.BANNER_MENU, BannerView.Visible);
    }

    [Fact]
    public void OneGameManagerIsKeptAcrossScenes()
    {
        Level("Menu");
        Run("wait 0.1");
        var manager = GameManager.Instance;
        Assert.Equal("music", manager.music.name);
        Assert.Contains("start " + Constants.UNITY_ANALYTICS_ID, UnityAnalytics.Log);
        Run("click PlayButton", "wait 3.1");
        Assert.Same(manager, GameManager.Instance);
        // After the switch to Game the one _gamemanager object is the same instance the menu had.
        Assert.Equal(1, Count("_gamemanager"));
        Assert.Equal(0, manager.NumRetries);
        Run("touch 100 200", "touch PowerupTrigger");
        // The touch on PowerupTrigger does not replace the last touch location recorded from (100,
        // 200).
        Assert.Equal(new Vector3(100, 200), manager.LastTouchLocation);
        Application.Quit();
        Assert.Contains("banner destroyed " + Constants.BANNER_MENU, BannerView.Log);
    }

    [Fact]
    public void AudioManagerPlaysEffectsAndMusic()
    {
        Level("Game");
        var clip = new AudioClip { name = "clip" };
        AudioManager.Instance.PlaySFX(clip, 0.5f);
        // Audio[0] takes effects at the given volume; Audio[1] takes music at volume 1, looping,
        // and playing music unmutes it after MuteMusic.
        Assert.Equal((clip, 0.5f), Audio[0].Played.Last());
        AudioManager.Instance.MuteMusic();
        AudioManager.Instance.PlayMusic(clip);
        Assert.Equal((clip, 1f), Audio[1].Played.Last());
        Assert.True(Audio[1].loop);
        Assert.False(Audio[1].mute);
    }

    [Fact]
    public void BlinkingTextBlinksOverItsOwnColour()
    {
        Level("Menu");
        var text = GameObject.Find("lbl_tap_to_play").GetComponent<Text>();
        text.color = new Color(1, 0, 0, 0.5f);
        Run("wait 0.1");
        // Only alpha blinks: 0 at 0.1 s, 1 half a second later, 0 after another half second, while
        // red stays 1 from the colour set before.
        Assert.Equal(new Color(1, 0, 0, 0), text.color);
        Run("wait 0.5");
        Assert.Equal(new Color(1, 0, 0, 1), text.color);
        Run("wait 0.5");
        Assert.Equal(new Color(1, 0, 0, 0), text.color);
    }

    [Theory]
    [InlineData(640, 960, 7.5f)]
    [InlineData(960, 640, 5f)]
    [InlineData(768, 768, 4.5f)]
    public void TheCameraFitsTheScreen(int width, int height, float size)
    {
        Level("Menu");
        Run("screen " + width + " " + height, "wait 0.05");
        // orthographicSize is half the visible height in world units, so portrait 640x960 shows 15
        // tall by 10 wide, landscape 960x640 10 tall by 15 wide, and the square 9 by 9.
        Assert.Equal(size, Camera.main.orthographicSize);
    }

    [Fact]
    public void ZoomResizesTheCamerasAndGizmosShowTheSizes()
    {
        Level("Menu");
        Run("wait 0.05");
        CameraSizer.instance.zoom = 2;
        // Setting zoom resizes the camera at once, before any frame runs; of the 24 gizmo lines, 8
        // are red.
        Assert.Equal(15, Camera.main.orthographicSize);
        Assert.Equal(24, Gizmos.Lines.Count);
        Assert.Equal(8, Gizmos.Lines.Count(line => line.color.Equals(Color.red)));
    }

    [Fact]
    public void UnsupportedAppStateClientRefusesEverything()
    {
        // A null message throws; otherwise each call throws NotImplementedException carrying that
        // message.
        Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
        var client = new UnsupportedAppStateClient("no app state here");
        Assert.Equal("no app state here", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
        Assert.Equal("no app state here", Assert.Throws<NotImplementedException>(() => client.UpdateState(0, new byte[0], null)).Message);
    }
}
