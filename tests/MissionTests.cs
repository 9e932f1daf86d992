/*
 * These tests follow missions from the list through the race to the win and lost panels. Drive
 * sends a car to each listed waypoint of one zone, in the order given, then waits 0.3 s, so
 * leaving a waypoint out drives the zone out of order. WinMission1 drives all of mission 1. Icon
 * reads the final color of a zone's icon in the HUD strip, and Racing checks that a track is
 * shown, the HUD is up and BuildsManager.CurrentTrack is that track.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>
/// Missions: the list, the race through the zones, the win and lost panels, the next mission.
/// Mission n holds 2 + n zones (Zone, Path, Zone, ...) of 3, 4, 3, 4, 3 waypoints.
/// </summary>
public class MissionTests
{
    const string Maps = "Interface/MissionsModePanel/MapsPanel/";
    /// <summary>
    /// This list holds one icon per zone, each with an Image child whose color shows the zone's
    /// result.
    /// </summary>
    const string Icons = "Interface/GameInPanel/ZoneShapes/Viewport/List";
    const string Win = "Interface/WinPanel/";

    /// <summary>The game with these coins and bought maps, the mission list open.</summary>
    static void OpenList(int cash, params string[] bought)
    {
        Game.Start();
        GameData.cash = cash;
        GameData.boughtShopItems.AddRange(bought);
        Game.Click("MainCharCenterButton");
    }

    static string Track(int n)
    {
        return "Builds/MissionMode/Tracks/Track_" + n;
    }

    /// <summary>
    /// One drive command is sent per waypoint; the closing 0.3 s wait lets the zone settle before
    /// the next zone starts.
    /// </summary>
    static void Drive(int track, int zone, params int[] waypoints)
    {
        foreach (int w in waypoints)
            Game.Run("drive " + Track(track) + "/Zone_" + zone + "/Nodes/Waypoint " + w);
        Game.Run("wait 0.3");
    }

    /// <summary>Drives every zone of mission 1 in order (10 waypoints: 250 points).</summary>
    static void WinMission1()
    {
        // Zones of 3, 4 and 3 waypoints make 10. At 25 points each that is 250, and the final 1 s
        // wait brings up the win panel.
        Drive(1, 1, 1, 2, 3);
        Drive(1, 2, 1, 2, 3, 4);
        Drive(1, 3, 1, 2, 3);
        Game.Run("wait 1");
    }

    static Color Icon(int i)
    {
        return Game.Find(Icons).transform.GetChild(i).Find("Image").GetComponent<Image>().color;
    }

    static bool Racing(int track)
    {
        // The test compares the scene object itself, so a shown track that is not the current one
        // fails.
        return Game.Shown(Track(track)) && Game.Shown("Interface/GameInPanel") && BuildsManager.CurrentTrack == Game.Find(Track(track));
    }

    [Fact]
    public void ListShowsTheFreeFirstMapAndPricesAndABoughtMapStartsItsMission()
    {
        OpenList(0);
        Assert.Equal(XLocalization.Get("FreeText"), Game.Text(Maps + "MissionModeTrack1/Buy_MissionModeTrack1/OnText"));
        Assert.Equal("$500", Game.Text(Maps + "MissionModeTrack2/Buy_MissionModeTrack2/OnText"));
        Assert.Equal("$1000", Game.Text(Maps + "MissionModeTrack3/Buy_MissionModeTrack3/OnText"));

        Game.Click("Buy_MissionModeTrack1");
        Game.Click("AlertButton");
        Assert.True(StoreItemManager.IsBought("MissionModeTrack1"));
        Assert.Equal(XLocalization.Get("PlayButtonText"), Game.Text(Maps + "MissionModeTrack1/MissionSelect_1/OnText"));

        Game.Click("MissionSelect_1");
        Assert.True(Racing(1));
        Assert.False(Game.Shown("Interface/MissionsModePanel"));
    }

    [Fact]
    public void ZonesDrivenInOrderTurnGreenAndTheHudFollows()
    {
        OpenList(0, "MissionModeTrack1");
        Game.Click("MissionSelect_1", 0.5f);
        Assert.Equal(Game.Find(Track(1) + "/StartPoint").transform.position, GameObject.FindWithTag("Player").transform.position);
        // 10 waypoints × 3 s.
        Assert.Equal("30", Game.Text("Interface/GameInPanel/TimeLeftText"));
        Assert.Equal("0%", Game.Text("Interface/GameInPanel/ProgressText"));
        Assert.Equal("0", Game.Text("Interface/GameInPanel/PointText"));
        Assert.False(Game.Shown(Track(1) + "/Zone_2"));

        Drive(1, 1, 1, 2, 3);
        Game.Run("wait 1");
        Assert.Equal(Color.green, Game.Find(Icons + "/Zone90/Image").GetComponent<XTweenColor>().to);
        Assert.Equal(Color.green, Icon(0));
        // After zone 1, 3 of 10 waypoints give 30%, and 3 × 25 gives 75 points.
        Assert.Equal("30%", Game.Text("Interface/GameInPanel/ProgressText"));
        Assert.Equal("75", Game.Text("Interface/GameInPanel/PointText"));
        Assert.True(Game.Shown(Track(1) + "/Zone_2"));
        Assert.False(Game.Shown(Track(1) + "/Zone_3"));
        // The pointer jumps to the next zone as soon as that zone is shown.
        Assert.Equal(Game.Find(Track(1) + "/Zone_2").transform.position, Game.Find("ZonePointer").transform.position);

        // The strip moves from the second zone on (ZoneShapeManager.ChangeColors).
        Drive(1, 2, 1, 2, 3, 4);
        Assert.Equal(1, Game.Find("Interface/GameInPanel/ZoneShapes").GetComponent<ScrollSnap>().CurrentScreen);
        // The snap moves to screen 1 and the icon list moves 100 units left.
        Assert.Equal(-100, Game.Find(Icons).transform.localPosition.x, 3);
        Assert.Equal(Game.Find(Track(1) + "/Zone_3").transform.position, Game.Find("ZonePointer").transform.position);
    }

    [Fact]
    public void OutOfOrderOrTimedOutZonesFailRedAndThreeFailuresLose()
    {
        // Mission 1 has two Zone zones: it cannot fail by count (WrongCount is at least 3).
        OpenList(0, "MissionModeTrack1", "MissionModeTrack3");
        // Zone 2 has no shape: it keeps an icon, so each icon follows its own zone.
        Game.Find(Track(1) + "/Zone_2").GetComponent<ZoneManager>().ZoneShape = ZoneManager.ZoneShapes.None;
        Game.Click("MissionSelect_1");
        // Zone 1 skips waypoint 2 and fails red, and zone 2 is driven fully and turns green. Zone
        // 3 reaches only its first waypoint, then times out during the 2 s wait.
        Drive(1, 1, 1, 3);
        Drive(1, 2, 1, 2, 3, 4);
        Drive(1, 3, 1);
        Game.Run("wait 2");
        Assert.Equal(Color.red, Icon(0));
        Assert.Equal(Color.green, Icon(1));
        // The last icon's tween starts as the race ends and the panel hides.
        Assert.Equal(Color.red, Game.Find(Icons).transform.GetChild(2).Find("Image").GetComponent<XTweenColor>().to);
        Assert.True(Game.Shown("Interface/WinPanel"));

        // Mission 3 has three: failing them all loses.
        Game.Click("WinPanelNegative");
        Game.Click("WinPanelMainButton");
        Game.Click("MissionSelect_3");
        Drive(3, 1, 1, 3);
        Drive(3, 2, 1, 2, 3, 4);
        Drive(3, 3, 1, 3);
        Drive(3, 4, 1, 2, 3, 4);
        // Zones 1 and 3 have failed, two failures, so the race goes on. Zone 5 times out as the
        // third failure and loses.
        Assert.False(Game.Shown("Interface/LostPanel"));
        Drive(3, 5, 1);
        Game.Run("wait 1");
        Assert.True(Game.Shown("Interface/LostPanel"));
        Assert.False(Game.Shown("Interface/GameInPanel"));
    }

    [Fact]
    public void WinShowsPointsAndCoinsKeepsTheRecordAndBuysTheNextMission()
    {
        OpenList(600, "MissionModeTrack1");
        // A saved best of 100 is beaten by 250, so the new-record badge shows.
        PlayerPrefs.SetFloat("MissionModeTrack1", 100);
        Game.Click("MissionSelect_1");
        WinMission1();

        Assert.True(Game.Shown(Win + "DriftPointBgNewRecord"));
        Assert.Equal("250.00", Game.Text(Win + "DriftPointBg/DriftPoint"));
        Assert.Equal("250.00", Game.Text(Win + "TotalCoinBg/TotalCoin"));
        // Mission 2 (500) is bought from the 600 held at the win, then the 250 won are added.
        Assert.True(StoreItemManager.IsBought("MissionModeTrack2"));
        // 600 - 500 + 250 = 350.
        Assert.Equal(350, GameData.cash);
        Assert.True(Game.Shown(Win + "NewPanel"));
        // The next-level button stays hidden until the new-mission panel is dismissed.
        Assert.False(Game.Shown(Win + "WinPanelNextLevelButton"));

        Game.Click("WinPanelNegative");
        foreach (string button in new[] { "WinPanelNextLevelButton", "WinPanelRetryButton", "WinPanelMainButton" })
            Assert.True(Game.Shown(Win + button));
        Game.Click("WinPanelMainButton");
        Assert.True(Game.Shown("Interface/MissionsModePanel"));
        Assert.Equal("0000250", Game.Text(Maps + "MissionModeTrack1/BestScore"));

        // A lower score keeps the best: zone 1 runs out of time after its first waypoint.
        Game.Click("MissionSelect_1");
        Drive(1, 1, 1);
        Game.Run("wait 1");
        Drive(1, 2, 1, 2, 3, 4);
        Drive(1, 3, 1, 2, 3);
        Game.Run("wait 1");
        // Zone 1 keeps only its first waypoint, so 1 + 4 + 3 = 8 waypoints × 25 = 200. That is
        // below 250, so the saved best stays.
        Assert.Equal("200.00", Game.Text(Win + "DriftPointBg/DriftPoint"));
        Assert.False(Game.Shown(Win + "DriftPointBgNewRecord"));
        Assert.Equal(250, PlayerPrefs.GetFloat("MissionModeTrack1"));
    }

    [Fact]
    public void WinButtonsRetryOrGoOnToTheNextMissionOrTheList()
    {
        OpenList(0, "MissionModeTrack1");
        Game.Click("MissionSelect_1");
        WinMission1();
        Game.Click("WinPanelPositive");
        Game.Click("WinPanelRetryButton");
        // A retry restarts mission 1 from 0%.
        Assert.True(Racing(1));
        Assert.Equal("0%", Game.Text("Interface/GameInPanel/ProgressText"));

        // Mission 2 is not bought (250 coins at the win): back to the list.
        WinMission1();
        Game.Click("WinPanelPositive");
        Game.Click("WinPanelNextLevelButton");
        Assert.True(Game.Shown("Interface/MissionsModePanel"));

        GameData.boughtShopItems.Add("MissionModeTrack2");
        Game.Click("MissionSelect_1");
        WinMission1();
        Game.Click("WinPanelPositive");
        Game.Click("WinPanelNextLevelButton");
        Assert.True(Racing(2));
    }

    [Fact]
    public void TimeRunningOutLosesAndTheLostButtonsRetryGoOnOrQuit()
    {
        OpenList(0, "MissionModeTrack1", "MissionModeTrack2");
        Game.Click("MissionSelect_1");
        // The clock is 30 s (10 waypoints × 3 s): no loss at 28 s, a loss by 30 s.
        Game.Run("wait 28");
        Assert.False(Game.Shown("Interface/LostPanel"));
        Game.Run("wait 2");
        Assert.True(Game.Shown("Interface/LostPanel"));

        Game.Click("LostPanelRetryButton");
        Assert.True(Racing(1));
        // Retrying from the lost panel restores normal time.
        Assert.Equal(1f, Time.timeScale);
        Game.Run("wait 30");
        Game.Click("LostPanelNextButton");
        Assert.True(Racing(2));
        // Mission 2's zones of 3, 4, 3 and 4 waypoints give 14 × 3 = 42 s before it is lost.
        Game.Run("wait 42");
        Game.Click("LostPanelQuitButton");
        // Quitting from the lost panel opens the mission list and hides the track.
        Assert.True(Game.Shown("Interface/MissionsModePanel"));
        Assert.False(Game.Shown(Track(2)));
    }
}
