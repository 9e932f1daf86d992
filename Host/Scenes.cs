/*
 * Builds in code every object the game scripts look up by name. Register adds three Resources
 * prefabs, three car prefabs and the zone-icon prefab. It then stores builders for StartUpScreen
 * and GameScreen in Engine.Scenes; those builders run whenever the scene loads. GameScreen builds
 * the UI tree under Interface, with most panels hidden, and calls Wire on a panel only after its
 * children exist. Wire fills public GameObject fields by name and throws if one is missing, so a
 * renamed object fails at scene load. Builds adds the hidden tracks with their zones and
 * waypoints.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;

/// <summary>
/// The engine's part that scene files play in Unity: the two scenes and the prefabs, built in
/// code. Objects are named as the scripts look them up; art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Adding RectTransform when an object is created makes it a UI object. Make also tests for it
    /// to decide whether a child must be UI as well.
    /// </summary>
    static readonly Type UI = typeof(RectTransform);

    public static void Register()
    {
        Resources.Register("Tracks/ZonePointer", Engine.MakePrefab(Make("ZonePointer", null, typeof(SpriteRenderer))));
        Resources.Register("Tracks/MissionMode/TrackSide", Engine.MakePrefab(Make("TrackSide", null, typeof(MeshRenderer))));
        Resources.Register("CarCustomization/CarShadow", Engine.MakePrefab(Make("CarShadow", null, typeof(SpriteRenderer), typeof(ShadowFollowCar))));

        string[] carNames = { "CarModel1", "CarModel3", "CarModel4" };
        GameObject[] cars = new GameObject[carNames.Length];
        for (int i = 0; i < cars.Length; i++)
        {
            // Each car carries physics, customization and a controller, but stays kinematic in the
            // prefab. Its Player tag is what the drive command looks for.
            GameObject car = Make(carNames[i], null, typeof(Rigidbody), typeof(BoxCollider), typeof(CarCustomizationManager), typeof(RCC_CarControllerV3));
            car.tag = "Player";
            car.GetComponent<Rigidbody>().isKinematic = true;
            car.GetComponent<BoxCollider>().size = new Vector3(2, 1, 4);
            // BuildsManager points the camera at this COM child of the spawned car.
            Make("COM", car.transform);
            cars[i] = Engine.MakePrefab(car);
        }

        // The zone icon of the race HUD: a root with the "Image" child, its tweens off until
        // ZoneShapeManager turns them on.
        GameObject sampleZone = Make("SampleZone", null, UI);
        GameObject icon = Make("Image", sampleZone.transform, typeof(Image));
        // The cast to Behaviour is needed because AddComponent(Type) returns a Component, which
        // has no enabled flag.
        foreach (Type tween in new[] { typeof(XTweenColor), typeof(XTweenAlpha), typeof(XTweenScale) })
            ((Behaviour)icon.AddComponent(tween)).enabled = false;
        sampleZone = Engine.MakePrefab(sampleZone);

        Engine.Scenes["StartUpScreen"] = () => Make("StartUp", null, typeof(LoaderScript), typeof(CurrentBase), typeof(AudioManager));
        // The lambda captures the car and zone-icon prefabs, so every GameScreen load reuses the
        // same prefabs.
        Engine.Scenes["GameScreen"] = () => GameScreen(cars, sampleZone);
    }

    static void GameScreen(GameObject[] cars, GameObject sampleZone)
    {
        GameObject eventSystem = Make("EventSystem", null, typeof(EventSystem));
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraManager));
        camera.tag = "MainCamera";
        // Places the camera behind and above the origin.
        camera.transform.position = new Vector3(0, 10, -20);
        Make("TouchCamera", null, typeof(Camera), typeof(TouchCamera)).GetComponent<Camera>().orthographic = true;
        Make("Reflection Probe", null, typeof(ReflectionProbe), typeof(RealtimeReflection));
        // A layer of its own: InterfaceScript's Awake hides every child of Interface before it wakes.
        Text("Text", Make("Tooltip", null, UI, typeof(BoundTooltipItem)).transform);

        Transform ui = Make("Interface", null, UI, typeof(InterfaceScript)).transform;

        Make("BgPanel", ui, typeof(Image));
        // Panel creates the object hidden. Buttons returns its last button, which lets a Text be
        // put straight inside it, as with TotalCoin below.
        Buttons(Panel("BonusPanel", ui), "BonusPanelCloseButton");

        Transform topBar = Panel("TopBarPanel", ui, typeof(TopBarPanel));
        Make("TopBarBg", topBar, typeof(Image));
        Make("DriftKingLogo", topBar, typeof(Image));
        Buttons(topBar, "SettingsButton", "RateButton", "ShopBgButton", "MoneyPlusButton", "LeaderButton");
        Text("TotalCoin", Buttons(topBar, "CoinsBgButton"));
        // Wire runs after the top bar's children are built, because it only finds objects that
        // already exist below the root.
        Wire<TopBarPanel>(topBar);

        Buttons(Panel("MainMenuPanel", ui), "MainCharCenterButton", "MainCharLeftButton", "MainCharRightButton", "EnvelopeButton", "DownloadButton");
        Buttons(Panel("ModeSelectPanel", ui), "LevelModeButton", "FreeModeButton", "ComingSoonButton", "ModeSelectPanelBackButton");

        Transform freeMode = Panel("FreeModePanel", ui, typeof(FreeModePanel), typeof(CanvasRenderer));
        Buttons(freeMode, "FreeModeRightButton", "FreeModeLeftButton", "FreeModePanelBackButton");
        // The chain is MaskPanel/MaskArea/MapsPanel, and each level is UI because its parent is.
        Transform freeMaps = Make("MapsPanel", Make("MaskArea", Make("MaskPanel", freeMode, typeof(Image)).transform).transform, typeof(ContentSetSize)).transform;
        // Wire returns the component, so the map array can be assigned in the same statement. The
        // array is not a GameObject field, so Wire leaves it alone.
        Wire<FreeModePanel>(freeMode).FreeModeMaps = Maps(freeMaps, "FreeModeTrack", "MapsSelect_", 12);

        Transform missions = Panel("MissionsModePanel", ui, typeof(MissionsModePanel));
        Buttons(missions, "MissionsModePanelBackButton");
        Wire<MissionsModePanel>(missions).MissionModeMaps = Maps(Make("MapsPanel", missions).transform, "MissionModeTrack", "MissionSelect_", 3);

        Transform market = Panel("MarketPanel", ui, typeof(MarketPanel));
        Buttons(market, "MarketVideoCoinButton", "MarketPanelBackButton", "RestoreButton");
        GameObject[] items = new GameObject[6];
        GameObject[] badges = new GameObject[3];
        for (int i = 0; i < items.Length; i++)
        {
            // Each market item holds a button with its own name and a Text inside it. Only the
            // first three items also get a NoAdsBadget.
            items[i] = Make("MarketItem" + (i + 1), market);
            Text("Text", Buttons(items[i].transform, items[i].name));
            if (i < badges.Length)
                badges[i] = Make("NoAdsBadget", items[i].transform, typeof(Image));
        }
        MarketPanel marketPanel = market.GetComponent<MarketPanel>();
        // Set before Wire because the field name does not match the object name
        // MarketVideoCoinButton. Wire keeps fields that are already set and would otherwise throw.
        marketPanel.VideoCoinButton = market.Find("MarketVideoCoinButton").gameObject;
        marketPanel.InAppItems = items;
        marketPanel.NoAdsBadgets = badges;
        Wire<MarketPanel>(market);

        // SettingsPanel.OnButton switches on the names EffectsOn and EffectsOff.
        Transform settings = Panel("SettingsPanel", ui, typeof(SettingsPanel), typeof(Accordion));
        // Buttons returns EffectsOn, and .parent gives back MusicSettings for the Find calls
        // below.
        Transform music = Buttons(Make("MusicSettings", settings).transform, "GameSoundButtonOff", "GameSoundButtonOn", "EffectsOff", "EffectsOn").parent;
        Buttons(Make("GraphicsPanel", settings).transform, "GraphicsOff", "GraphicsOn");
        Buttons(Make("SteeringPanel", settings).transform, "TouchControlOff", "TouchControlOn", "GyroscopeOff", "GyroscopeOn");
        Buttons(settings, "SettingsPanelBackButton");
        SettingsPanel settingsPanel = settings.GetComponent<SettingsPanel>();
        // These fields do not match their objects' names, so they must be set before Wire runs.
        settingsPanel.GameEffectOff = music.Find("EffectsOff").gameObject;
        settingsPanel.GameEffectOn = music.Find("EffectsOn").gameObject;
        Wire<SettingsPanel>(settings);

        Buttons(Panel("AdsPanel", ui), "AdsPanelBackButton", "ShowAdVideo", "ShowAdBanner", "ShowAdInterstitial");

        Transform gameIn = Panel("GameInPanel", ui, typeof(GameInPanel));
        Buttons(gameIn, "PauseButton");
        Transform zoneList = Make("List", Make("Viewport", Make("ZoneShapes", gameIn, typeof(ScrollSnap)).transform).transform, typeof(ZoneShapeManager)).transform;
        // Gives the Viewport a 100 by 100 size.
        zoneList.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        // SampleZone is a prefab and not in the tree, so it is set before Wire.
        zoneList.GetComponent<ZoneShapeManager>().SampleZone = sampleZone;
        Wire<ZoneShapeManager>(zoneList);
        foreach (string name in new[] { "TimeLeftText", "ProgressText", "PointText" })
            Text(name, gameIn);
        Wire<GameInPanel>(gameIn);

        Buttons(Panel("GamePause", ui), "GamePauseResumeButton", "GamePauseQuitButton", "GamePauseRetryButton");

        Transform win = Panel("WinPanel", ui, typeof(WinPanel));
        Text("GamePauseText", win, "Kazandın!");
        foreach (string name in new[] { "DriftPoint", "BonusPoint", "BonusEarnCoin", "TotalCoin" })
            Text(name, Make(name + "Bg", win, typeof(Image)).transform);
        foreach (string name in new[] { "DriftPointBgNewRecord", "TopLine", "BottomLine" })
            Make(name, win, typeof(Image));
        Transform newPanel = Make("NewPanel", win, typeof(Image)).transform;
        Buttons(newPanel, "WinPanelPositive", "WinPanelNegative");
        Make("Cross", newPanel, typeof(Image), typeof(XTweenScale));
        Text("NewCoinText", newPanel);
        Buttons(win, "WinPanelNextLevelButton", "WinPanelRetryButton", "WinPanelMainButton");
        Wire<WinPanel>(win);

        Buttons(Panel("LostPanel", ui), "LostPanelRetryButton", "LostPanelQuitButton", "LostPanelNextButton");

        Transform customization = Panel("CustomizationPanel", ui, typeof(CustomizationPanel));
        Buttons(customization, "CustomizationPanelBackButton");
        Transform carList = Make("CarList", customization, typeof(ContentSetSizeVertical)).transform;
        foreach (GameObject car in cars)
            Buttons(carList, car.name);

        Panel("DialogPanel", ui);

        // FadePanel is made with Make, not Panel, so it starts active.
        Transform fade = Make("FadePanel", ui).transform;
        // Both fades run alpha from 1 to 0: black over 1 s, white over 0.5 s.
        Fade("FadeInGame", fade, new Color(0, 0, 0), 1f);
        Fade("FadeWhiteFlash", fade, Color.white, 0.5f);

        Panel("SaverPanel", ui, typeof(Image));

        Transform blur = Panel("BlurBgPanel", ui, typeof(BlurBgPanel), typeof(Image));
        Transform alert = Make("AlertPanel", blur, typeof(Image)).transform;
        Text("InformationText", alert);
        Text("Price", alert);
        Text("AlertText", Buttons(alert, "AlertButton"));
        Buttons(alert, "AlertCloseButton");
        // The object is named Price, not PriceText, so it is assigned before Wire.
        blur.GetComponent<BlurBgPanel>().PriceText = alert.Find("Price").gameObject;
        Wire<BlurBgPanel>(blur);

        Panel("TestCarPanel", ui, typeof(TestCarPanel));

        Transform test = Panel("TestPanel", ui, typeof(TestPanel));
        Make("InAppBillingPanel", test, typeof(TestInAppScript));
        Make("SocialMediaPanel", test, typeof(TestSocialMediaScript));
        Make("LeaderboardPanel", test, typeof(TestLeaderboardScript));
        Wire<TestPanel>(test);

        InterfaceScript interfaceScript = ui.GetComponent<InterfaceScript>();
        interfaceScript.eventSystem = eventSystem.GetComponent<EventSystem>();
        interfaceScript.BGPanel = ui.Find("BgPanel").gameObject;
        // InterfaceScript is wired last, once every panel its fields may name exists anywhere
        // under Interface.
        Wire<InterfaceScript>(ui);

        Builds();
        Make("CarManager", null, typeof(CarManager)).GetComponent<CarManager>().CarModels = cars;
    }

    /// <summary>
    /// Builds/FreeMode/Tracks/Track_1..12 and Builds/MissionMode/Tracks/Track_1..3, all hidden.
    /// Mission n holds 2 + n zones, shapes and types taking turns, 100 units apart along z.
    /// Free ride 1 holds a Decor zone with a decor object on its waypoint and one off it, and a
    /// special zone that pulses while the car is in it.
    /// </summary>
    static void Builds()
    {
        Transform builds = Make("Builds", null, typeof(BuildsManager)).transform;
        Transform free = Make("Tracks", Make("FreeMode", builds).transform).transform;
        // Free-ride tracks Track_1..Track_12, each hidden with a StartPoint at its origin.
        for (int n = 1; n <= 12; n++)
            Track(free, n);
        // The zone comes first: CheckOthers looks for the waypoints that the zone's Awake tags.
        Transform ride = free.Find("Track_1");
        // Waypoint 1 sits at the zone's origin, (20, 0, 50). Decor_1, at the same spot, lands on a
        // waypoint; Decor_2, at (-20, 0, 50), does not.
        Zone("DecorZone", ride, ZoneManager.ZoneTypes.Decor, 2).transform.localPosition = new Vector3(20, 0, 50);
        for (int i = 1; i <= 2; i++)
        {
            GameObject decor = Make("Decor_" + i, ride, typeof(BoxCollider), typeof(CheckOthers));
            decor.transform.localPosition = new Vector3(i == 1 ? 20 : -20, 0, 50);
            Make("Object", decor.transform, typeof(MeshRenderer));
        }
        Zone("SpecialZone", ride, ZoneManager.ZoneTypes.RideModeSpecialZone, 3, typeof(GOScaler)).transform.localPosition = new Vector3(0, 0, 100);

        Transform missions = Make("Tracks", Make("MissionMode", builds).transform).transform;
        ZoneManager.ZoneShapes[] shapes = { ZoneManager.ZoneShapes.Zone90, ZoneManager.ZoneShapes.Zone180, ZoneManager.ZoneShapes.ZoneS, ZoneManager.ZoneShapes.ZoneBoxes };
        for (int n = 1; n <= 3; n++)
        {
            MissionModeManager mission = Track(missions, n, typeof(MissionModeManager)).GetComponent<MissionModeManager>();
            mission.TrackNumber = n;
            mission.StartPoint = mission.transform.Find("StartPoint").gameObject;
            // Mission 1 gets 3 zones, mission 2 gets 4 and mission 3 gets 5.
            mission.AllZones = new ZoneManager[2 + n];
            for (int i = 0; i < mission.AllZones.Length; i++)
            {
                // Even indexes are Zone type with 3 waypoints; odd indexes are Path type with 4.
                ZoneManager zone = Zone("Zone_" + (i + 1), mission.transform, i % 2 == 0 ? ZoneManager.ZoneTypes.Zone : ZoneManager.ZoneTypes.Path, 3 + i % 2);
                zone.transform.localPosition = new Vector3(0, 0, 100 * (i + 1));
                // The shape list is shifted by mission number. In mission 2, the first zone is
                // Zone180, then ZoneS, ZoneBoxes, Zone90.
                zone.ZoneShape = shapes[(i + n - 1) % shapes.Length];
                // The race shows the zones one by one; VisibleControl, off while nothing is seen,
                // follows the sign.
                Make("Sign", zone.transform, typeof(SpriteRenderer), typeof(VisibleControl)).GetComponent<VisibleControl>().enabled = false;
                mission.AllZones[i] = zone;
            }
        }
    }

    /// <summary>
    /// A zone with Nodes/Waypoint 1..count, 15 units apart along z: a waypoint's 5-unit trigger
    /// box never reaches the next one.
    /// </summary>
    static ZoneManager Zone(string name, Transform parent, ZoneManager.ZoneTypes type, int count, params Type[] components)
    {
        // The extra components go on first, then ZoneManager is added last.
        ZoneManager zone = Make(name, parent, components).AddComponent<ZoneManager>();
        zone.ZoneType = type;
        Transform nodes = Make("Nodes", zone.transform).transform;
        for (int w = 1; w <= count; w++)
            Make("Waypoint " + w, nodes).transform.localPosition = new Vector3(0, 0, 15 * (w - 1));
        return zone;
    }

    static GameObject Track(Transform parent, int number, params Type[] components)
    {
        GameObject track = Make("Track_" + number, parent, components);
        Make("StartPoint", track.transform);
        track.SetActive(false);
        return track;
    }

    /// <summary>
    /// Map objects <prefix><n>, each with its button <select><n> (child OnText) and BestScore.
    /// </summary>
    static GameObject[] Maps(Transform parent, string prefix, string select, int count)
    {
        GameObject[] maps = new GameObject[count];
        for (int n = 1; n <= count; n++)
        {
            maps[n - 1] = Make(prefix + n, parent);
            Text("OnText", Buttons(maps[n - 1].transform, select + n));
            Text("BestScore", maps[n - 1].transform);
        }
        return maps;
    }

    static void Fade(string name, Transform parent, Color color, float duration)
    {
        GameObject fade = Make(name, parent, typeof(Image), typeof(XTweenAlpha));
        fade.GetComponent<Image>().color = color;
        XTweenAlpha tween = fade.GetComponent<XTweenAlpha>();
        tween.from = 1f;
        tween.to = 0f;
        tween.duration = duration;
    }

    /// <summary>
    /// A new object under parent; under a UI object it is a UI object too.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // A null parent is not a RectTransform, so root objects get only the components asked for.
        if (parent is RectTransform)
        {
            Type[] withRect = new Type[components.Length + 1];
            withRect[0] = UI;
            components.CopyTo(withRect, 1);
            components = withRect;
        }
        GameObject go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static Transform Panel(string name, Transform parent, params Type[] components)
    {
        GameObject panel = Make(name, parent, components);
        panel.SetActive(false);
        return panel.transform;
    }

    /// <summary>
    /// Buttons (Button and Image) under parent; returns the last one.
    /// </summary>
    static Transform Buttons(Transform parent, params string[] names)
    {
        // With no names given, this returns null.
        Transform button = null;
        foreach (string name in names)
            button = Make(name, parent, typeof(Image), typeof(Button)).transform;
        return button;
    }

    static void Text(string name, Transform parent, string text = "")
    {
        Make(name, parent, typeof(Text)).GetComponent<Text>().text = text;
    }

    /// <summary>
    /// As the editor's references would: fills the component's empty GameObject fields with the
    /// objects below it named like the fields, and its Sprite fields with blank sprites.
    /// </summary>
    static T Wire<T>(Transform root) where T : Component
    {
        T component = root.GetComponent<T>();
        // Only public instance fields are visited, and only Sprite and GameObject fields are
        // filled; every other field type is left as it is.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields set before Wire are kept, which is how mismatched names are supplied.
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(Sprite))
                field.SetValue(component, new Sprite { name = field.Name });
            else if (field.FieldType == typeof(GameObject))
            {
                Transform found = Below(root, field.Name);
                if (found == null)
                    throw new InvalidOperationException("[Scenes] " + typeof(T).Name + "." + field.Name + " bulunamadı.");
                field.SetValue(component, found.gameObject);
            }
        }
        return component;
    }

    /// <summary>
    /// Checks all direct children first, then searches each child's subtree in turn. A direct child
    /// wins over any deeper match, but a deep match under an earlier child wins over a shallower
    /// match under a later child. The root itself is never matched.
    /// </summary>
    static Transform Below(Transform parent, string name)
    {
        foreach (Transform child in parent)
            if (child.name == name)
                return child;
        foreach (Transform child in parent)
        {
            Transform found = Below(child, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
