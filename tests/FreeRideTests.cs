/*
 * These tests follow free ride from the track list to the ride and back. OpenList sets coins and
 * bought items after Game.Start, and before the click that opens the list, so the list is drawn
 * from that state. Ride opens an already bought track at no cost. The checks read button sprites
 * and texts, GameData, PlayerPrefs, Time.timeScale and which scene objects are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The free ride: the track list, buying a track, the ride, and pause, quit and retry.
/// </summary>
public class FreeRideTests
{
    /// <summary>
    /// This is the scrolling strip with one entry per track. An entry FreeModeTrackN holds
    /// BestScore and a MapsSelect_N button once bought, or a Buy_FreeModeTrackN button before that.
    /// </summary>
    const string Maps = "Interface/FreeModePanel/MaskPanel/MaskArea/MapsPanel/";

    /// <summary>The game with these coins and bought items, the free-ride list open.</summary>
    static void OpenList(int cash, params string[] bought)
    {
        Game.Start();
        GameData.cash = cash;
        GameData.boughtShopItems.AddRange(bought);
        Game.Click("MainCharLeftButton");
    }

    /// <summary>
    /// The sprite name gives a button's state: ClosedSprite (not bought), NextSprite (bought, no
    /// score yet) or OpenedSprite (bought with a score).
    /// </summary>
    static string Sprite(string path)
    {
        return Game.Find(path).GetComponent<Image>().sprite.name;
    }

    static void Ride(int track)
    {
        // Zero coins are enough because the track is marked as bought.
        OpenList(0, "FreeModeTrack" + track);
        Game.Click("MapsSelect_" + track);
    }

    [Fact]
    public void ListShowsEachTracksStateAndMoves()
    {
        Game.Start();
        // Best scores are read from PlayerPrefs under the track's name and shown as 7 padded
        // digits, so 1234.6 shows as 0001235.
        PlayerPrefs.SetFloat("FreeModeTrack2", 1234.6f);
        PlayerPrefs.SetFloat("FreeModeTrack10", 100.7f);
        GameData.boughtShopItems.AddRange(new[] { "FreeModeTrack2", "FreeModeTrack3", "FreeModeTrack10" });
        Game.Click("MainCharLeftButton");

        Assert.Equal("0001235", Game.Text(Maps + "FreeModeTrack2/BestScore"));
        Assert.Equal(XLocalization.Get("PlayButtonText"), Game.Text(Maps + "FreeModeTrack2/MapsSelect_2/OnText"));
        Assert.Equal("OpenedSprite", Sprite(Maps + "FreeModeTrack2/MapsSelect_2"));
        Assert.Equal("0000000", Game.Text(Maps + "FreeModeTrack3/BestScore"));
        Assert.Equal("NextSprite", Sprite(Maps + "FreeModeTrack3/MapsSelect_3"));
        Assert.Equal(XLocalization.Get("FreeText"), Game.Text(Maps + "FreeModeTrack1/Buy_FreeModeTrack1/OnText"));
        // A track not yet bought shows "---" in place of a score; a bought track with no score
        // shows 0000000.
        Assert.Equal("---", Game.Text(Maps + "FreeModeTrack1/BestScore"));
        Assert.Equal("ClosedSprite", Sprite(Maps + "FreeModeTrack1/Buy_FreeModeTrack1"));
        Assert.Equal("$3000", Game.Text(Maps + "FreeModeTrack4/Buy_FreeModeTrack4/OnText"));
        // The leaderboard gets 1234.6 + 100.7 = 1335.3, rounded to 1335. That is not the sum of
        // the shown rounded scores, 1235 + 101 = 1336.
        Assert.Equal(1335, MyGameService.instance.Scores["FreeRideModeMaps"]);

        Transform strip = Game.Find(Maps.TrimEnd('/')).transform;
        float x = strip.localPosition.x;
        Game.Run("click FreeModeRightButton", "click FreeModeRightButton", "click FreeModeLeftButton");
        // Two right presses and one left leave one net step, which moves the strip 10 units along
        // x.
        Assert.Equal(x + 10, strip.localPosition.x, 3);
    }

    [Fact]
    public void BuyingATrackAsksAndTakesTheCoinsOrLeadsToTheMarket()
    {
        OpenList(2500);
        Game.Click("Buy_FreeModeTrack2");
        Assert.True(Game.Shown("Interface/BlurBgPanel"));
        Assert.Equal(XLocalization.Get("AreYouSureYouWantToBuyThisItemText"), Game.Text("Interface/BlurBgPanel/AlertPanel/InformationText"));
        Assert.Equal("( " + XLocalization.Get("PriceText") + ": $1000 )", Game.Text("Interface/BlurBgPanel/AlertPanel/Price"));
        // Closing the alert cancels the purchase, so the coins and bought items stay as they were.
        Game.Click("AlertCloseButton");
        Assert.False(Game.Shown("Interface/BlurBgPanel"));
        Assert.Equal(2500, GameData.cash);
        Assert.False(StoreItemManager.IsBought("FreeModeTrack2"));

        Game.Click("Buy_FreeModeTrack2");
        Game.Click("AlertButton");
        Assert.False(Game.Shown("Interface/BlurBgPanel"));
        // Confirming takes the $1000 price (2500 → 1500) and writes cash to PlayerPrefs at once.
        Assert.Equal(1500, GameData.cash);
        Assert.Equal(1500, PlayerPrefs.GetInt("cash"));
        Assert.Equal("NextSprite", Sprite(Maps + "FreeModeTrack2/MapsSelect_2"));

        // Track 3 costs $2000, more than the 1500 left, so the alert offers coins instead.
        // LetsGetCoin opens the market, closes the list and the alert, and charges nothing.
        Game.Click("Buy_FreeModeTrack3");
        Assert.Equal(XLocalization.Get("YouDontHaveEnoughCoin"), Game.Text("Interface/BlurBgPanel/AlertPanel/InformationText"));
        Assert.Equal("( " + XLocalization.Get("PriceText") + ": $2000 )", Game.Text("Interface/BlurBgPanel/AlertPanel/Price"));
        Game.Click("LetsGetCoin");
        Assert.True(Game.Shown("Interface/MarketPanel"));
        Assert.False(Game.Shown("Interface/FreeModePanel") || Game.Shown("Interface/BlurBgPanel"));
        Assert.Equal(1500, GameData.cash);
        Assert.False(StoreItemManager.IsBought("FreeModeTrack3"));
    }

    [Fact]
    public void MapTenStartsTrackTenWithTheCarAtItsStartAndTheCameraBehind()
    {
        OpenList(0, "FreeModeTrack10");
        Transform start = Game.Find("Builds/FreeMode/Tracks/Track_10/StartPoint").transform;
        start.position = new Vector3(5, 0, 30);
        Game.Click("MapsSelect_10");

        Assert.True(Game.Shown("Builds/FreeMode/Tracks/Track_10"));
        Assert.False(Game.Shown("Builds/FreeMode/Tracks/Track_6") || Game.Shown("Builds/FreeMode/Tracks/Track_1"));
        GameObject car = GameObject.FindWithTag("Player");
        Assert.Equal("CarModel1(Clone)", car.name);
        Assert.Equal(start.position, car.transform.position);
        Assert.True(Game.Shown("Interface/GameInPanel/PauseButton"));
        Assert.False(Game.Shown("Interface/FreeModePanel") || Game.Shown("Interface/TopBarPanel"));

        car.transform.position = new Vector3(40, 0, 60);
        Game.Run("wait 0.1");
        // With the car moved to (40, 0, 60), the camera settles 5 units above it and 10 back along
        // z within 0.1 s.
        Assert.Equal(new Vector3(40, 5, 50), Camera.main.transform.position);
    }

    [Fact]
    public void PauseButtonOrBackPausesAndResumes()
    {
        Ride(1);
        Game.Click("PauseButton");
        Assert.True(InterfaceScript.isPause && Game.Shown("Interface/GamePause"));
        // Pausing stops time by setting timeScale to 0, and resuming sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Game.Shown("Interface/GameInPanel/PauseButton"));
        Game.Click("GamePauseResumeButton");
        Assert.False(InterfaceScript.isPause || Game.Shown("Interface/GamePause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Shown("Interface/GameInPanel/PauseButton"));

        // The back command toggles pause the same way the pause and resume buttons do.
        Game.Run("back");
        Assert.True(InterfaceScript.isPause && Game.Shown("Interface/GamePause"));
        Game.Run("back");
        Assert.False(InterfaceScript.isPause || Game.Shown("Interface/GamePause"));
        Assert.True(Game.Shown("Interface/GameInPanel"));
    }

    [Fact]
    public void RetryRestartsTheTrackAfterTheReloadAndQuitOpensTheList()
    {
        Ride(2);
        Game.Click("PauseButton");
        Game.Click("GamePauseRetryButton");
        Assert.True(Game.Logged("Oyun kapatılıp"));
        Assert.True(Game.Shown("Builds/FreeMode/Tracks/Track_2") && Game.Shown("Interface/GameInPanel"));
        // Only one car may exist after the reload, so retrying does not leave the old car behind.
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.False(InterfaceScript.isPause);

        Game.Click("PauseButton");
        Game.Click("GamePauseQuitButton");
        Assert.True(Game.Shown("Interface/FreeModePanel"));
        Assert.Equal("NextSprite", Sprite(Maps + "FreeModeTrack2/MapsSelect_2"));
        Assert.False(Game.Shown("Interface/GameInPanel") || Game.Shown("Builds/FreeMode/Tracks/Track_2"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        // Quitting from pause leaves timeScale at 1, so the menu is not frozen.
        Assert.Equal(1f, Time.timeScale);
    }
}
