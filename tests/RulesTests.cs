/*
 * Checks the game's rule classes directly, without the menus: store prices and purchases,
 * three-digit grouping of coin counts, saving and loading user settings, reading the shared data
 * file under another culture, text lookup, and how a ZoneManager judges a car passing its
 * waypoints. Tests that touch saved state first call Fresh, so each starts from defaults with an
 * empty prefs file. The zone test registers a scene-building callback in Engine.Scenes, loads that
 * scene, then moves the car and steps Engine.Frame so the zone can react.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game's own classes carry (store, coins, saved data, data file, texts) and
/// ZoneManager's waypoint rules run through the stand-in's frames.
/// </summary>
public class RulesTests
{
    /// <summary>
    /// Every test of the class shares this path; xUnit runs one class's tests one at a time, so one
    /// Fresh cannot delete the file while another test is using it.
    /// </summary>
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "rules-tests-playerprefs.txt");

    /// <summary>A fresh engine, an empty prefs file and the data file loaded.</summary>
    static void Fresh()
    {
        // Set first, so the deletes, loads and saves that follow work on this file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        // File.Delete does nothing when the file is absent, so the first run needs no check.
        File.Delete(Prefs);
        Engine.Reset();
        Data.Load();
        // Loading from the empty file leaves the defaults that
        // UserDataStartsAtTheDefaultsAndComesBackAsSaved asserts.
        UserData.Load();
    }

    [Fact]
    public void StoreSellsAtThePriceAndKeepsThePurchase()
    {
        Fresh();
        // 999 and 1000 bracket the $1000 price: one coin short fails and the exact amount passes.
        GameData.cash = 999;
        Assert.False(StoreItemManager.CanAfford("FreeModeTracks", "FreeModeTrack2"));
        GameData.cash = 1000;
        Assert.True(StoreItemManager.CanAfford("FreeModeTracks", "FreeModeTrack2"));

        StoreItemManager.Buy("FreeModeTracks", "FreeModeTrack2");
        // 1000 minus the 1000 price leaves 0, so Buy takes exactly the price.
        Assert.Equal(0, GameData.cash);
        Assert.True(StoreItemManager.IsBought("FreeModeTrack2"));
        // Reloads after a reset: the purchase must survive the round trip, and a track that was
        // not bought must stay unbought.
        Engine.Reset();
        UserData.Load();
        Assert.Equal(0, GameData.cash);
        Assert.True(StoreItemManager.IsBought("FreeModeTrack2"));
        Assert.False(StoreItemManager.IsBought("FreeModeTrack3"));

        Assert.Equal("$1000", StoreItemManager.PriceAsString("FreeModeTracks", "FreeModeTrack2"));
        // The first track of each list, missions included, and the first car cost nothing and show
        // as $0.
        Assert.Equal("$0", StoreItemManager.PriceAsString("FreeModeTracks", "FreeModeTrack1"));
        Assert.Equal("$0", StoreItemManager.PriceAsString("MissionModeTracks", "MissionModeTrack1"));
        Assert.Equal("$0", StoreItemManager.PriceAsString("Cars", "CarModel1"));
    }

    /// <summary>
    /// Digits are grouped from the right: 1234567 gives 1.234.567, 999 has nothing to split, and
    /// the minus sign stays in front. int.MinValue has no positive int counterpart, so it covers
    /// the case where negating the number would overflow.
    /// </summary>
    [Theory]
    [InlineData(1234567, ".", "1.234.567")]
    [InlineData(999, ".", "999")]
    [InlineData(-1234, ".", "-1.234")]
    [InlineData(int.MinValue, ".", "-2.147.483.648")]
    public void CoinsAreGroupedByThree(int coins, string separator, string shown)
    {
        Assert.Equal(shown, GenericFunctionsScript.AddSeparatorInInt(coins, separator));
    }

    [Fact]
    public void UserDataStartsAtTheDefaultsAndComesBackAsSaved()
    {
        Fresh();
        // An empty prefs file gives these defaults: sound, music and ads on, Fantastic quality,
        // WheelLeftPedalsRight steering, no cash and no purchases.
        Assert.True(Data.sfx && Data.music && Data.isAdActive);
        Assert.Equal("Fantastic", Data.quality);
        Assert.Equal("WheelLeftPedalsRight", Data.controlType);
        Assert.Equal(0, GameData.cash);
        Assert.Empty(GameData.boughtShopItems);

        // Every saved value is moved away from its default, so a load that skipped any one of them
        // would fail an assert.
        Data.sfx = Data.music = Data.isAdActive = false;
        Data.quality = "Simple";
        Data.controlType = "Gyroscope";
        GameData.cash = 4321;
        GameData.boughtShopItems.AddRange(new[] { "CarModel3", "MissionModeTrack2" });
        UserData.Save();

        Engine.Reset();
        // After the reset the fields are set to the opposite values by hand, so only UserData.Load
        // can bring back the saved ones.
        Data.sfx = Data.music = Data.isAdActive = true;
        GameData.cash = 0;
        GameData.boughtShopItems.Clear();
        UserData.Load();
        Assert.False(Data.sfx || Data.music || Data.isAdActive);
        Assert.Equal("Simple", Data.quality);
        Assert.Equal("Gyroscope", Data.controlType);
        Assert.Equal(4321, GameData.cash);
        // The purchase list comes back in the order the items were added.
        Assert.Equal(new[] { "CarModel3", "MissionModeTrack2" }, GameData.boughtShopItems);
    }

    [Fact]
    public void DataFileIsReadWhateverTheCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so loading under it checks that CashPrice
        // still reads as 0.99.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Fresh();
        }
        finally
        {
            // Restored in finally, so a failing load cannot leave later tests running under German
            // culture.
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(new[] { "Cars", "FreeModeTracks", "MarketItems", "MissionModeTracks" }, Data.Shared.Keys.OrderBy(k => k));
        Assert.Equal("coin_1", Data.Shared["MarketItems"].d["MarketItem1"].d["ItemId"].s);
        Assert.Equal(0.99f, Data.Shared["MarketItems"].d["MarketItem1"].d["CashPrice"].f);
        // The six market items in order: three coin packs, then the three unlock-all items.
        Assert.Equal(new[] { "coin_1", "coin_2", "coin_3", "all_features", "all_maps", "all_cars" },
            Enumerable.Range(1, 6).Select(i => Data.Shared["MarketItems"].d["MarketItem" + i].d["ItemId"].s));
        // MarketPanel.BuyAllMaps opens 14 free-ride and 20 mission tracks.
        Assert.Equal(14, Data.Shared["FreeModeTracks"].d.Count);
        Assert.Equal(20, Data.Shared["MissionModeTracks"].d.Count);
    }

    [Fact]
    public void TextsComeFromTheStringsFileAndAnUnknownKeyGivesItself()
    {
        // Needs no Fresh, because the texts come from the strings file and not from prefs.
        Assert.Equal("Are you sure you want to quit?", XLocalization.Get("AreYouSureYouWantToQuitText"));
        // Each key only has to map to some text other than itself; the wording is not fixed.
        foreach (string key in new[] { "YesText", "PlayButtonText", "FreeText", "AreYouSureYouWantToBuyThisItemText", "PriceText", "BuyText", "YouDontHaveEnoughCoin", "WinCoinText" })
            Assert.NotEqual(key, XLocalization.Get(key));
        // An unknown key comes back unchanged.
        Assert.Equal("NoSuchText", XLocalization.Get("NoSuchText"));
    }

    /// <summary>
    /// Drives the car through a zone of 4 waypoints, 15 units apart (a Zone180: 4 × 0.2 × 2.5 = 2 s):
    /// a number puts the car on that waypoint for two frames, "wait" lets 3 s pass elsewhere.
    /// </summary>
    [Theory]
    [InlineData(ZoneManager.ZoneTypes.Zone, "1 2 3 4", true, false)]
    [InlineData(ZoneManager.ZoneTypes.Zone, "1 2 4 3 4", false, true)]
    [InlineData(ZoneManager.ZoneTypes.Zone, "1 2 wait 3 4", false, true)]
    [InlineData(ZoneManager.ZoneTypes.Path, "1 3 wait 2 3 wait 4", true, false)]
    public void ZoneJudgesTheWaypoints(ZoneManager.ZoneTypes type, string drive, bool completed, bool failed)
    {
        Fresh();
        GameObject car = null;
        ZoneManager zone = null;
        // The scene is built inside the callback registered under its name, so LoadScene creates
        // the zone and the car. Both are captured here so the loop below can move the car and read
        // the zone.
        Engine.Scenes["Zone"] = () =>
        {
            zone = new GameObject("Zone_1", typeof(ZoneManager)).GetComponent<ZoneManager>();
            zone.ZoneType = type;
            zone.ZoneShape = ZoneManager.ZoneShapes.Zone180;
            // This SpriteRenderer child is the sign whose colour the last assert reads.
            new GameObject("Sign", typeof(SpriteRenderer)).transform.SetParent(zone.transform, false);
            Transform nodes = new GameObject("Nodes").transform;
            nodes.SetParent(zone.transform, false);
            for (int w = 1; w <= 4; w++)
            {
                Transform waypoint = new GameObject("Waypoint " + w).transform;
                waypoint.SetParent(nodes, false);
                // The waypoints sit at 0, 15, 30 and 45 along z under Nodes, where the loop finds
                // them by the path Nodes/Waypoint N.
                waypoint.localPosition = new Vector3(0, 0, 15 * (w - 1));
            }
            car = new GameObject("Car", typeof(Rigidbody), typeof(BoxCollider), typeof(ZoneTracker));
            // The car starts 100 units behind the first waypoint, away from all four.
            car.transform.position = new Vector3(0, 0, -100);
        };
        Engine.LoadScene("Zone");

        // In "1 2 4 3 4" the car skips 3, and the Zone fails. In "1 2 wait 3 4" the 3 s pause is
        // longer than the 2 s limit. The Path drive, with a skip and two pauses, still completes.
        foreach (string step in drive.Split(' '))
        {
            if (step == "wait")
                car.transform.position = new Vector3(0, 0, -100);
            else
                car.transform.position = zone.transform.Find("Nodes/Waypoint " + step).position;
            // 90 frames stand for 3 s, which is 30 frames a second. Each waypoint gets two frames
            // so the zone can register the car.
            for (int i = 0; i < (step == "wait" ? 90 : 2); i++)
                Engine.Frame();
        }
        // Ten more frames let the zone settle its result before it is read.
        for (int i = 0; i < 10; i++)
            Engine.Frame();

        Assert.Equal(completed, zone.isCompleted);
        Assert.Equal(failed, zone.isFailed);
        // The sign should be green when completed, red when failed and yellow otherwise. The
        // colours are compared on r, g and b with a total tolerance of 0.01; alpha is ignored.
        Color sign = zone.GetComponentInChildren<SpriteRenderer>().color, shown = completed ? Color.green : failed ? Color.red : Color.yellow;
        Assert.True(Mathf.Abs(sign.r - shown.r) + Mathf.Abs(sign.g - shown.g) + Mathf.Abs(sign.b - shown.b) < 0.01f, sign.ToString());
    }
}
