/*
 * Each test runs one of the scene's small components through the Game helper: it starts a fresh
 * game, clicks buttons or types host commands, then checks positions, sizes, enabled flags, shown
 * objects or log lines. StartRide is shared by the tests that need a car on free-ride track 1, and
 * Get fetches a component by its scene path. Screen.width and Screen.height are static and set by
 * one test, so that test sets them back to 1280×720 in a finally block, where later tests expect
 * those values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scene's small components, each run through the host's commands.</summary>
public class ComponentTests
{
    /// <summary>
    /// These are path prefixes for free-ride track 1 and mission track 1 under Builds; the tests
    /// append zone, decor or waypoint names to them.
    /// </summary>
    const string Ride = "Builds/FreeMode/Tracks/Track_1/", Mission = "Builds/MissionMode/Tracks/Track_1/";

    /// <summary>
    /// This opens the free-ride list, buys track 1 (listed as free), confirms in the alert and
    /// selects it. Each Click also waits the default 1 s, so the ride has started when this
    /// returns.
    /// </summary>
    static void StartRide()
    {
        Game.Start();
        Game.Click("MainCharLeftButton");
        Game.Click("Buy_FreeModeTrack1");
        Game.Click("AlertButton");
        Game.Click("MapsSelect_1");
    }

    /// <summary>
    /// When nothing is found at the path, dereferencing the result throws and the test fails here.
    /// </summary>
    static T Get<T>(string path)
    {
        return Game.Find(path).GetComponent<T>();
    }

    [Fact]
    public void TouchCameraPansAndPinches()
    {
        Game.Start();
        Camera camera = Get<Camera>("TouchCamera");
        Assert.True(camera.orthographic);
        Assert.NotEqual(Camera.main, camera);
        // 100 px at size 5 on a 720 px screen: 100 * 5 / 720 * 2 units.
        Game.Run("touch 640 360", "touch 540 360", "release");
        // Dragging the finger 100 px left moves the camera about 1.389 units toward +x, so the
        // view follows the finger.
        Assert.Equal(1.389f, camera.transform.position.x, 3);
        // Fingers twice as far apart and turned a quarter: half the size, turned -90 degrees.
        Game.Run("touch 540 360 740 360", "touch 640 260 640 660", "release");
        Assert.Equal(2.5f, camera.orthographicSize, 3);
        Assert.Equal(-1f, camera.transform.TransformDirection(new Vector3(1, 0, 0)).y, 3);
        // The midpoint moves from (640, 360) to (640, 460), which is 100 px at the new size 2.5,
        // or 100 * 2.5 / 720 * 2 ≈ 0.694 units. With the quarter turn, that moves x from 1.389
        // back to 0.694.
        Assert.Equal(0.694f, camera.transform.position.x, 3);
    }

    [Fact]
    public void ContentSizesFollowScreenAndChildren()
    {
        Game.Start();
        try
        {
            Game.Click("MainCharLeftButton");
            RectTransform maps = Get<RectTransform>("Interface/FreeModePanel/MaskPanel/MaskArea/MapsPanel");
            // Width scales with Screen.width: 12 * 1280 / 10.6 ≈ 1449.06. After the resize it is
            // 12 * 2120 / 10.6 = 2400, which is picked up during the 0.1 s wait.
            Assert.Equal(12 * 1280 / 10.6f, maps.sizeDelta.x, 2);
            Screen.width = 2120;
            Game.Run("wait 0.1");
            Assert.Equal(2400f, maps.sizeDelta.x, 2);
            Game.Click("FreeModePanelBackButton");
            Game.Click("MainCharRightButton");
            RectTransform cars = Get<RectTransform>("Interface/CustomizationPanel/CarList");
            // The height follows Screen.height the same way: 3 * 720 / 10.6 ≈ 203.77, then 3 *
            // 1060 / 10.6 = 300.
            Assert.Equal(3 * 720 / 10.6f, cars.sizeDelta.y, 2);
            Screen.height = 1060;
            Game.Run("wait 0.1");
            Assert.Equal(300f, cars.sizeDelta.y, 2);
        }
        finally
        {
            // The Screen fields are static, so they are set back here even when an assertion
            // fails, for the tests that run later.
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    [Fact]
    public void ReflectionProbeMirrorsTheMainCamera()
    {
        StartRide();
        Vector3 camera = Camera.main.transform.position;
        // This rules out the trivial case before the mirror check, by showing that the ride has
        // moved the camera.
        Assert.NotEqual(new Vector3(0, 10, -20), camera);
        // The probe keeps the camera's x and z and negates y, which mirrors it in the plane y = 0.
        Assert.Equal(new Vector3(camera.x, -camera.y, camera.z), Game.Find("Reflection Probe").transform.position);
        Assert.True(Get<ReflectionProbe>("Reflection Probe").renderCount > 0);
    }

    [Fact]
    public void VisibleControlFollowsTheZonesShown()
    {
        Game.Start();
        Game.Click("MainCharCenterButton");
        Game.Click("Buy_MissionModeTrack1");
        Game.Click("AlertButton");
        Game.Click("MissionSelect_1", 0.5f);
        Assert.True(Get<VisibleControl>(Mission + "Zone_1/Sign").enabled);
        Assert.False(Get<VisibleControl>(Mission + "Zone_2/Sign").enabled);
        // Zone 1 of mission 1 has three waypoints, so driving all three completes it. Zone 2's
        // sign then turns on while zone 3's stays off.
        for (int w = 1; w <= 3; w++)
            Game.Run("drive " + Mission + "Zone_1/Nodes/Waypoint " + w);
        Game.Run("wait 0.2");
        Assert.True(Get<VisibleControl>(Mission + "Zone_2/Sign").enabled);
        Assert.False(Get<VisibleControl>(Mission + "Zone_3/Sign").enabled);
    }

    [Fact]
    public void DecorOnADecorWaypointHidesItsMesh()
    {
        StartRide();
        // Only Decor_1 stands on a decor waypoint, so its mesh alone is hidden.
        Assert.False(Get<MeshRenderer>(Ride + "Decor_1/Object").enabled);
        Assert.True(Get<MeshRenderer>(Ride + "Decor_2/Object").enabled);
    }

    [Fact]
    public void SpecialZonePulsesWhileTheCarIsIn()
    {
        StartRide();
        Transform zone = Game.Find(Ride + "SpecialZone").transform;
        Assert.Equal(Vector3.one, zone.localScale);
        // The car is put on a waypoint inside the zone. After 0.2 s, x is slightly above 1 and
        // equal to z; after another 0.2 s, x has changed again.
        Game.Run("drive " + Ride + "SpecialZone/Nodes/Waypoint 1", "wait 0.2");
        float x = zone.localScale.x;
        Assert.InRange(x, 1.001f, 1.05f);
        Assert.Equal(x, zone.localScale.z);
        Game.Run("wait 0.2");
        Assert.NotEqual(x, zone.localScale.x);
        // The zone never lets the car out: the pulse ends with the ride.
        Game.Click("PauseButton");
        // The retry gets a 2 s wait. After it, the zone is found again by path and must be back at
        // unit scale and still shown.
        Game.Click("GamePauseRetryButton", 2);
        Assert.Equal(Vector3.one, Game.Find(Ride + "SpecialZone").transform.localScale);
        Assert.True(Game.Shown(Ride + "SpecialZone"));
    }

    [Fact]
    public void AccordionAndTooltip()
    {
        Game.Start();
        GameObject settings = Game.Find("Interface/SettingsPanel");
        // The settings panel works as an accordion from three components: a vertical layout, a
        // size fitter and a toggle group.
        Assert.NotNull(settings.GetComponent<VerticalLayoutGroup>());
        Assert.NotNull(settings.GetComponent<ContentSizeFitter>());
        Assert.NotNull(settings.GetComponent<ToggleGroup>());
        Assert.False(Game.Shown("Tooltip"));
        // Words after "tooltip" become the tooltip's text, and the bare command hides it again.
        Game.Run("tooltip Drift here");
        Assert.True(Game.Shown("Tooltip"));
        Assert.Equal("Drift here", Game.Text("Tooltip/Text"));
        Game.Run("tooltip");
        Assert.False(Game.Shown("Tooltip"));
    }

    [Fact]
    public void TestPanelShowsItsPanelsInTurn()
    {
        Game.Start();
        Assert.False(Game.Shown("Interface/TestPanel"));
        // Each sub-panel appears 0.1 s after the one before it, in order, and the sequence logs a
        // message when it finishes.
        Game.Run("open Interface/TestPanel");
        Assert.True(Game.Shown("Interface/TestPanel/InAppBillingPanel"));
        Assert.False(Game.Shown("Interface/TestPanel/SocialMediaPanel"));
        Game.Run("wait 0.1");
        Assert.True(Game.Shown("Interface/TestPanel/SocialMediaPanel"));
        Assert.False(Game.Shown("Interface/TestPanel/LeaderboardPanel"));
        Game.Run("wait 0.1");
        Assert.True(Game.Shown("Interface/TestPanel/LeaderboardPanel"));
        Assert.True(Game.Logged("TestPanelSequence() tamamlandı!"));
    }

    [Fact]
    public void AnalyticsSendsPressesScreensAndGameData()
    {
        Game.Start();
        Game.Click("SettingsButton");
        // A button press logs an event named UI/ButtonClick plus the button's name, and an opened
        // panel logs a screen line. Starting a mission logs its mode with the track's name and the
        // car model in use.
        Assert.True(Game.Logged("[GoogleAnalytics] event UI/ButtonClick/SettingsButton"));
        Assert.True(Game.Logged("[GoogleAnalytics] screen SettingsPanel"));
        Game.Click("SettingsPanelBackButton");
        Game.Click("MainCharCenterButton");
        Assert.True(Game.Logged("[GoogleAnalytics] screen MissionsModePanel"));
        Game.Click("Buy_MissionModeTrack1");
        Game.Click("AlertButton");
        Game.Click("MissionSelect_1");
        Assert.True(Game.Logged("[GoogleAnalytics] event GameModes/MissionMode/" + CurrentBase.LastCurrentTrack.name));
        Assert.True(Game.Logged("[GoogleAnalytics] event Cars/MissionMode/CarModel1"));
    }
}
