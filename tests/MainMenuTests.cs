/*
 * Drives MainMenu, and for scene routing BikeSelection and Bike, through the host's commands. The
 * tests check the saved coin label, default skins, the scrolling showcase, scene-loading buttons,
 * store links, the quit key, the sound toggle and its "isMusic" setting, the share intent, the
 * blinking label and the spinning coin. Settings live in PlayerPrefs, which Game.Fresh clears, so
 * tests that seed prefs call Fresh and then load rather than Open. The log returned by Game.Run
 * shows the platform calls the scene made.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void MenuOpensWithSavedCoinsDefaultSkinsAndShowcase()
    {
        Game.Fresh();
        // A seeded total and a non-default bike2 skin show that loading writes defaults only for
        // missing keys: bike1 gets its default while bike2 keeps texture3.
        PlayerPrefs.SetInt("PlayerTotalCoin", 1234);
        PlayerPrefs.SetString("bike2", "bike2_texture3");
        string log = Game.Run("load MainMenu");
        Assert.Equal("1234", Game.Text("PlayerScore"));
        Assert.Equal("bike1_texture1", PlayerPrefs.GetString("bike1"));
        Assert.Equal("bike2_texture3", PlayerPrefs.GetString("bike2"));
        Assert.Equal("bikerTexture1", PlayerPrefs.GetString("Player_Costume3"));
        Assert.Null(Game.Find("Loading"));
        Assert.Contains("AdmobBanner: banner hidden", log);
        var ui = Game.Get<UIManager>("UIManager");
        var first = ui.Images_activated_holder0[0];
        // The first showcase image starts at the first slot. After 0.4 s it has moved left to
        // between -9.9 and 0, and by 1.9 s it is inactive and replaced, leaving two in the
        // deactivated pool.
        Assert.Equal(ui.Images_Position[0].transform.position, first.transform.position);
        Game.Run("run 0.4");
        Assert.InRange(first.transform.position.x, -9.9f, 0);
        Game.Run("run 1.5");
        Assert.False(first.activeSelf);
        Assert.NotSame(first, ui.Images_activated_holder0[0]);
        Assert.Equal(2, ui.Images_deactivated_holder.Count);
    }

    [Fact]
    public void ResetGrantsStartingCoins()
    {
        Game.Open("MainMenu");
        // Reset sets the coin total to 17500, both in the label and in the saved pref.
        Game.Run("click Reset");
        Assert.Equal("17500", Game.Text("PlayerScore"));
        Assert.Equal(17500, PlayerPrefs.GetInt("PlayerTotalCoin"));
    }

    [Fact]
    public void ResetClearsSkinsThatTheNextOpeningWritesBack()
    {
        Game.Open("MainMenu");
        Game.Run("click Reset");
        // Reset empties the skin keys, so reloading the menu writes the defaults back while
        // keeping the 17500 coins.
        Assert.Equal("", PlayerPrefs.GetString("bike1"));
        Assert.Equal("", PlayerPrefs.GetString("Player_Costume1"));
        Game.Run("load MainMenu");
        Assert.Equal("bike1_texture1", PlayerPrefs.GetString("bike1"));
        Assert.Equal("bikerTexture1", PlayerPrefs.GetString("Player_Costume1"));
        Assert.Equal("17500", Game.Text("PlayerScore"));
    }

    [Fact]
    public void EveryHandlerThatLoadsASceneOpensIt()
    {
        // Each tuple names the scene to open, the command, and an object that only the target
        // scene has; LevelSelection, credits and Help are the marker objects Game's static
        // constructor registers.
        var routes = new[]
        {
            ("MainMenu", "click SelectBike", "UIScript"), ("MainMenu", "click LevelSelection", "LevelSelection"),
            ("MainMenu", "click MainMenu", "UIManager"), ("MainMenu", "click Credits", "credits"),
            ("MainMenu", "click Help", "Help"), ("BikeSelection", "click Play", "Path"),
            ("BikeSelection", "click MainMenu", "UIManager"), ("BikeSelection", "click LevelSelection", "LevelSelection"),
            ("BikeSelection", "click SelectBike", "UIScript"), ("Bike", "click Play", "LevelSelection"),
            ("Bike", "click SelectBike", "UIScript"), ("Bike", "click MainMenu", "UIManager"),
        };
        foreach (var (scene, command, marker) in routes)
        {
            Game.Open(scene);
            // Clicking Pause before the command lets the timeScale check show that time is left
            // running after the load, even when a pause came first.
            Game.Run("run 0.2", "click Pause", command);
            Assert.True(Game.Find(marker) != null, scene + ": " + command);
            Assert.Equal(1, Time.timeScale);
        }
        Game.Open("MainMenu");
        // Invoking Play directly shows the Loading object at once, while the Bike scene (Path)
        // appears only after a 0.02 s step.
        Game.Get<Button>("Play").onClick.Invoke();
        Assert.NotNull(Game.Find("Loading"));
        Game.Run("run 0.02");
        Assert.NotNull(Game.Find("Path"));
    }

    [Fact]
    public void MoreGamesAndRateItOpenTheStore()
    {
        Game.Open("MainMenu");
        // Each button logs an OpenURL call to the store: a search for MoreGames and an app page
        // for RateIt.
        Assert.Contains("Application.OpenURL: https://play.google.com/store/search?q=", Game.Run("click MoreGames"));
        Assert.Contains("Application.OpenURL: http://play.google.com/store/apps/details?id=", Game.Run("click RateIt"));
    }

    [Fact]
    public void BackKeyQuits()
    {
        // A second of play doesn't quit; the Escape key logs Application.Quit and sets
        // QuitRequested.
        Game.Open("MainMenu");
        Game.Run("run 1");
        Assert.False(Engine.QuitRequested);
        Assert.Contains("Application.Quit", Game.Run("key Escape"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SoundToggleFollowsAndSavesTheSetting()
    {
        Game.Open("MainMenu");
        var music = Game.Get<AudioSource>("MusicManager");
        Assert.NotNull(Game.Find("SoundOn"));
        Assert.Null(Game.Find("SoundOff"));
        Assert.True(music.isPlaying);
        // Clicking SoundOn saves "False", hides that button and pauses the music; a reload keeps
        // it off, and SoundOff saves "True" and plays again.
        Game.Run("click SoundOn");
        Assert.Null(Game.Find("SoundOn"));
        Assert.Equal("False", PlayerPrefs.GetString("isMusic"));
        Assert.False(music.isPlaying);
        Game.Run("load MainMenu");
        Assert.Null(Game.Find("SoundOn"));
        Assert.False(Game.Get<AudioSource>("MusicManager").isPlaying);
        Game.Run("click SoundOff");
        Assert.Null(Game.Find("SoundOff"));
        Assert.Equal("True", PlayerPrefs.GetString("isMusic"));
        Assert.True(Game.Get<AudioSource>("MusicManager").isPlaying);
    }

    // Only the exact "True" sounds; any other saved value pauses.
    [Fact]
    public void ClicksAndMusicSoundOnlyWhileMusicIsTrue()
    {
        Game.Fresh();
        // With lowercase "true" saved, the music and both clicks stay silent; after SoundOff saves
        // "True", the music, the button sound and the share sound all play.
        PlayerPrefs.SetString("isMusic", "true");
        Game.Run("load MainMenu", "click MoreGames", "click Share");
        Assert.False(Game.Get<AudioSource>("MusicManager").isPlaying);
        Assert.False(Game.Get<AudioSource>("UIManager").isPlaying);
        Assert.False(Game.Get<AudioSource>("ShareApp").isPlaying);
        Game.Run("click SoundOff", "click MoreGames", "click Share");
        Assert.True(Game.Get<AudioSource>("MusicManager").isPlaying);
        Assert.Equal("ButtonSound", Game.Get<AudioSource>("UIManager").clip.name);
        Assert.True(Game.Get<AudioSource>("UIManager").isPlaying);
        Assert.True(Game.Get<AudioSource>("ShareApp").isPlaying);
    }

    [Fact]
    public void ShareStartsTheSendIntent()
    {
        Game.Open("MainMenu");
        string log = Game.Run("click Share");
        // The pattern requires ACTION_SEND, plain text, a subject of any text without ')' or a
        // line break, and a body that begins with the fixed line.
        Assert.Matches(@"currentActivity\.startActivity: android\.content\.Intent setAction\(ACTION_SEND\) setType\(text/plain\) "
            + @"putExtra\(EXTRA_SUBJECT, [^)\n]+\) putExtra\(EXTRA_TEXT, PLAY THIS AWESOME GAME\.", log);
    }

    [Fact]
    public void BlinkTextAlternatesWithTheOtherLabel()
    {
        Game.Open("MainMenu");
        // Every 0.5 s Blink swaps between its own text and the current text of TapToPlay, so
        // setting that text to "GO" shows up on the next swap.
        Assert.Equal("I'M FLASHING NO MORE", Game.Text("Blink"));
        Game.Run("run 0.5");
        Assert.Equal("TAP TO PLAY", Game.Text("Blink"));
        Game.Get<Text>("TapToPlay").text = "GO";
        Game.Run("run 0.5");
        Assert.Equal("I'M FLASHING NO MORE", Game.Text("Blink"));
        Game.Run("run 0.5");
        Assert.Equal("GO", Game.Text("Blink"));
    }

    [Fact]
    public void CoinSpinsOneDegreeAFrame()
    {
        Game.Open("MainMenu");
        Game.Run("run 0.88");
        var forward = Game.Find("Coin").transform.forward;
        // At one degree a frame the coin has turned 45°, so forward x and z both equal about
        // 0.7071 (sin and cos of π/4), checked to four places.
        Assert.Equal(Math.Sin(Math.PI / 4), forward.x, 4);
        Assert.Equal(Math.Cos(Math.PI / 4), forward.z, 4);
    }
}
