/*
 * Drives the bike-selection screen through the Game helper: each test resets or opens a scene,
 * seeds PlayerPrefs, then feeds Run a script of "load", "run <seconds>" and "click <name>" steps.
 * It then checks the saved prefs, label texts, textures, positions and crossfaded clips that
 * result. Timing matters: Next only appears after a short run, and a slide between slots is
 * finished after 0.3 seconds, so clicks and position checks come after such a run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BikeSelectionTests
{
    static Vector3 Position(string name) { return Game.Find(name).transform.position; }

    /// <summary>
    /// The name passed to the object's last CrossFade; "Start" and "Stand" are the two clips these
    /// tests expect.
    /// </summary>
    static string Clip(string name) { return Game.Get<Animation>(name).playingClip; }

    [Fact]
    public void ScreenOpensWithLocksPricesCoinsAndSkins()
    {
        Game.Fresh();
        PlayerPrefs.SetInt("PlayerTotalCoin", 900);
        // This 10 does not survive: after loading, Bike2Price reads 5000 and Bike3Price 7500, so
        // opening the screen writes the prices over a saved value.
        PlayerPrefs.SetInt("Bike2Price", 10);
        PlayerPrefs.SetString("bike3", "bike3_texture2");
        PlayerPrefs.SetString("Player_Costume1", "bikerTexture3");
        Game.Run("load BikeSelection");
        // Neither lock key was set, so the screen itself writes "True" for both bikes on load.
        Assert.Equal("True", PlayerPrefs.GetString("Bike2Locked"));
        Assert.Equal("True", PlayerPrefs.GetString("Bike3Locked"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Bike2Price"));
        Assert.Equal(7500, PlayerPrefs.GetInt("Bike3Price"));
        Assert.Equal("900", Game.Text("Score"));
        Assert.Equal("bike3_texture2", Game.Texture("Bike3Model"));
        Assert.Equal("bike2_texture1", Game.Texture("Bike2Model"));
        Assert.Equal("bikerTexture3", Game.Texture("Bike1Rider"));
        // With no saved Player, Bike1 is centred on BikePos1 and Bike3 stands on BikePos2.
        Assert.Equal(Position("BikePos1"), Position("Bike1"));
        Assert.Equal(Position("BikePos2"), Position("Bike3"));
        Assert.Equal("Start", Clip("Bike1Rider"));
        // Next is absent at load and appears after 0.2 s, while Previous, Unlock and the shortage
        // message stay absent with Bike1 centred.
        Assert.Null(Game.Find("Next"));
        Game.Run("run 0.2");
        Assert.NotNull(Game.Find("Next"));
        Assert.Null(Game.Find("Previous"));
        Assert.Null(Game.Find("Unlock"));
        Assert.Null(Game.Find("CoinInSufficient"));
        Assert.NotNull(Game.Find("BikeSelect"));
    }

    [Fact]
    public void NextAndPreviousMoveTheBikesAndTheirRiders()
    {
        Game.Fresh();
        PlayerPrefs.SetString("Bike2Locked", "False");
        PlayerPrefs.SetInt("Player", 1);
        Game.Run("load BikeSelection", "run 0.2", "click Next");
        // Player 1 names Bike2 (see SelectSavesTheCentredBike), so centring it shows "Selected" at
        // once, before the slide has run.
        Assert.Equal("Selected", Game.Text("Selected"));
        Game.Run("run 0.3");
        // After the slide Bike1 has left the centre for BikePos0 and Bike2 holds BikePos1; the
        // centred, unlocked bike's rider plays Start and the other rider Stand.
        Assert.Equal(Position("BikePos0"), Position("Bike1"));
        Assert.Equal(Position("BikePos1"), Position("Bike2"));
        Assert.Equal("Start", Clip("Bike2Rider"));
        Assert.Equal("Stand", Clip("Bike1Rider"));
        Game.Run("click Previous", "run 0.3");
        Assert.Equal(Position("BikePos1"), Position("Bike1"));
        Assert.Equal(Position("BikePos2"), Position("Bike2"));
        Assert.Equal("Start", Clip("Bike1Rider"));
        Assert.Equal("Stand", Clip("Bike2Rider"));
        // Back on Bike1, which is not the saved Player 1, so the label is empty.
        Assert.Equal("", Game.Text("Selected"));
    }

    // Only the exact "False" counts as bought: a locked centre bike's rider stands.
    [Fact]
    public void OnlyFalseUnlocksTheRiderAnimation()
    {
        // Each pair is a saved Bike2Locked value and the clip its rider must play once Bike2 is
        // centred.
        foreach (var (saved, clip) in new[] { ("False", "Start"), ("false", "Stand") })
        {
            Game.Fresh();
            PlayerPrefs.SetString("Bike2Locked", saved);
            Game.Run("load BikeSelection", "run 0.2", "click Next", "run 0.3");
            Assert.Equal(clip, Clip("Bike2Rider"));
        }
    }

    [Fact]
    public void BuyCountsDownThenUnlocks()
    {
        Game.Open("MainMenu");
        // Reset on the main menu leaves 17500 coins, as the sums below show; Next centres Bike2
        // and Unlock starts the buy.
        Game.Run("click Reset", "load BikeSelection", "run 0.2", "click Next", "click Unlock", "run 1");
        int price = PlayerPrefs.GetInt("Bike2Price");
        // After one second the price has counted down only part way, for example to 4500, and the
        // total has fallen by the same 500 to 17000.
        Assert.InRange(price, 4000, 4990);
        Assert.Equal(17500 - (5000 - price), PlayerPrefs.GetInt("PlayerTotalCoin"));
        Assert.Equal(price.ToString(), Game.Text("Bike2Price"));
        // While the count runs, Previous and MainMenu are not interactable.
        Assert.False(Game.Get<Button>("Previous").interactable);
        Assert.False(Game.Get<Button>("MainMenu").interactable);
        Game.Run("run 11");
        // After 11 more seconds the count is done: price 0 and 17500 - 5000 = 12500 coins, the
        // lock and Unlock are gone, and Previous works again.
        Assert.Equal(0, PlayerPrefs.GetInt("Bike2Price"));
        Assert.Equal(12500, PlayerPrefs.GetInt("PlayerTotalCoin"));
        Assert.Equal("12500", Game.Text("Score"));
        Assert.Equal("False", PlayerPrefs.GetString("Bike2Locked"));
        Assert.Null(Game.Find("Lock2"));
        Assert.Null(Game.Find("Unlock"));
        Assert.True(Game.Get<Button>("Previous").interactable);
        // The UIScript audio source is not playing once the count has ended.
        Assert.False(Game.Get<AudioSource>("UIScript").isPlaying);
    }

    // A buy needs at least the full price: one coin short shows the message, the exact price buys.
    [Fact]
    public void BuyNeedsTheFullPrice()
    {
        Game.Fresh();
        PlayerPrefs.SetInt("PlayerTotalCoin", 7499);
        // Two Nexts centre Bike3, priced 7500; with 7499 coins Unlock only brings up
        // CoinInSufficient and changes neither price nor total.
        Game.Run("load BikeSelection", "run 0.2", "click Next", "click Next", "run 0.3", "click Unlock", "run 0.5");
        Assert.NotNull(Game.Find("CoinInSufficient"));
        Assert.Equal(7500, PlayerPrefs.GetInt("Bike3Price"));
        Assert.Equal(7499, PlayerPrefs.GetInt("PlayerTotalCoin"));
        PlayerPrefs.SetInt("PlayerTotalCoin", 7500);
        // With exactly 7500 the buy runs to its end within 16 s, leaving 0 coins, and unlocks
        // Bike3 alone while the message disappears.
        Game.Run("click Unlock", "run 16");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerTotalCoin"));
        Assert.Equal("False", PlayerPrefs.GetString("Bike3Locked"));
        Assert.Equal("True", PlayerPrefs.GetString("Bike2Locked"));
        Assert.Null(Game.Find("CoinInSufficient"));
    }

    [Fact]
    public void SelectSavesTheCentredBike()
    {
        Game.Fresh();
        PlayerPrefs.SetString("Bike2Locked", "False");
        // Centring Bike2 and selecting it saves Player 1, so the saved index counts Bike1 as 0.
        Game.Run("load BikeSelection", "run 0.2", "click Next", "run 0.3", "click BikeSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.Equal("Selected", Game.Text("Selected"));
    }

    [Fact]
    public void SkinsApplyAndAreRestoredOnTheNextOpening()
    {
        Game.Fresh();
        PlayerPrefs.SetString("Bike2Locked", "False");
        // Skin keys follow the centred bike: BikeSkin3 on Bike2 saves "bike2" = "bike2_texture3",
        // and RiderSkin2 saves "Player_Costume2" = "bikerTexture2".
        Game.Run("load BikeSelection", "run 0.2", "click Next", "run 0.3", "click BikeSkin3", "click RiderSkin2");
        Assert.Equal("bike2_texture3", Game.Texture("Bike2Model"));
        Assert.Equal("bikerTexture2", Game.Texture("Bike2Rider"));
        Assert.Equal("bike2_texture3", PlayerPrefs.GetString("bike2"));
        Assert.Equal("bikerTexture2", PlayerPrefs.GetString("Player_Costume2"));
        // Reloading restores both skins from prefs, while Bike1's rider, never changed, keeps
        // bikerTexture1.
        Game.Run("load BikeSelection");
        Assert.Equal("bike2_texture3", Game.Texture("Bike2Model"));
        Assert.Equal("bikerTexture2", Game.Texture("Bike2Rider"));
        Assert.Equal("bikerTexture1", Game.Texture("Bike1Rider"));
    }

    [Fact]
    public void CoinLabelFollowsTheSavedTotal()
    {
        Game.Open("BikeSelection");
        PlayerPrefs.SetInt("PlayerTotalCoin", 321);
        // The total changed after the screen opened; 0.1 s of running is enough for the Score
        // label to show the new value.
        Game.Run("run 0.1");
        Assert.Equal("321", Game.Text("Score"));
        // Run returns the output of its steps; clicking Coin prints the total with its letters
        // spaced out.
        Assert.Contains("T O T A L  C O I N : 321", Game.Run("click Coin"));
    }
}
