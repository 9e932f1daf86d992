/*
 * Drives the whole game from its start: Game.Start brings up the menu, Game.Click and Game.Run
 * press buttons, press back or wait, and Game.Shown, Game.Text and Game.Find read the interface
 * that results. Effects outside the interface are read from Engine.Logs, such as opened links and
 * the order of startup steps, and from Engine.QuitRequested. Tests that change the platform or the
 * clone bundle restore it in finally blocks. Game.Start(keepPrefs: true) starts again without
 * clearing the saved settings.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithMusic()
    {
        Game.Start();
        Assert.Equal("GameScreen", Engine.CurrentScene);
        Assert.True(Game.Shown("Interface/BgPanel"));
        Assert.True(Game.Shown("Interface/TopBarPanel"));
        Assert.True(Game.Shown("Interface/MainMenuPanel"));
        // The first StartUp audio source is the one expected to play as music.
        Assert.True(Game.Find("StartUp").GetComponentsInChildren<AudioSource>()[0].isPlaying);
    }

    [Fact]
    public void GameScreenWithoutStartUpGoesBackThroughIt()
    {
        Game.Start("GameScreen");
        int back = Engine.Logs.FindIndex(l => l.Contains("StartUp ekranına geri"));
        // FindIndex gives -1 for a missing line, so this fails unless the first matching log line
        // exists and comes before the second.
        Assert.True(back >= 0 && back < Engine.Logs.FindIndex(l => l.Contains("[LoaderScript] Veriler yükleniyor")));
        Assert.NotNull(Game.Find("StartUp"));
        Assert.True(Game.Shown("Interface/MainMenuPanel"));
    }

    [Fact]
    public void TopBarShowsTheCoinsOpensItsPanelsAndLinks()
    {
        Game.Start();
        GameData.cash = 1234567;
        // A short wait lets the top bar pick up the new cash before its text is read, grouped as
        // in CoinsAreGroupedByThree.
        Game.Run("wait 0.1");
        Assert.Equal("1.234.567", Game.Text("Interface/TopBarPanel/CoinsBgButton/TotalCoin"));
        // Three different buttons lead to MarketPanel. Each panel's back button is named after the
        // panel plus BackButton.
        foreach (string[] open in new[] { new[] { "SettingsButton", "SettingsPanel" }, new[] { "ShopBgButton", "MarketPanel" },
            new[] { "CoinsBgButton", "MarketPanel" }, new[] { "MoneyPlusButton", "MarketPanel" } })
        {
            Game.Click(open[0]);
            Assert.True(Game.Shown("Interface/" + open[1]) && !Game.Shown("Interface/MainMenuPanel"), open[0]);
            Game.Click(open[1] + "BackButton");
        }

        // A clone build (the default) hides LeaderButton and rates the clone's own game.
        Assert.False(Game.Shown("Interface/TopBarPanel/LeaderButton"));
        // The platform is saved and put back, so the Android run below cannot carry over into
        // other tests.
        RuntimePlatform platform = Application.platform;
        try
        {
            Game.Run("click RateButton", "click DownloadButton");
            Application.platform = RuntimePlatform.Android;
            // The same two clicks on Android must open store links instead of web links.
            Game.Run("click RateButton", "click DownloadButton");
        }
        finally
        {
            Application.platform = platform;
        }
        // Urls returns the links in click order: the two web links first, then the two store
        // links.
        Assert.Equal(new[] { "http://studio.example/?DriftKing", "http://studio.example/?CarStuntRacing",
            "https://play.google.com/store/apps/details?id=com.example.driftking", "https://play.google.com/store/apps/details?id=com.example.carstuntracing" },
            Urls());

        // Under this bundle, LeaderButton posts the cash to the TheRich board, and RateButton
        // opens no link.
        CloneController.CurrentState = CloneController.Bundles.RenlaroStudios;
        try
        {
            Game.Start();
            GameData.cash = 4321;
            Game.Run("click LeaderButton", "click RateButton");
            Assert.Equal(4321, MyGameService.instance.Scores["TheRich"]);
            Assert.Empty(Urls());
        }
        finally
        {
            // Put back to Clone3, which the comment above takes as the default bundle.
            CloneController.CurrentState = CloneController.Bundles.Clone3;
        }
    }

    static string[] Urls()
    {
        // Keeps the text after each "OpenURL " marker; 8 is the length of that marker.
        return Engine.Logs.Where(l => l.Contains("OpenURL ")).Select(l => l.Substring(l.IndexOf("OpenURL ") + 8).Trim()).ToArray();
    }

    [Fact]
    public void MainMenuButtonsOpenTheirPanelsAfterTheEffectAndBackReturns()
    {
        Game.Start();
        foreach (string[] open in new[] { new[] { "MainCharCenterButton", "MissionsModePanel" }, new[] { "MainCharLeftButton", "FreeModePanel" },
            new[] { "MainCharRightButton", "CustomizationPanel" }, new[] { "EnvelopeButton", "AdsPanel" } })
        {
            // After 0.4 s the press effect is still running, so only the envelope's panel is shown
            // yet. The further 0.6 s wait opens the others.
            Game.Click(open[0], 0.4f);
            Assert.Equal(open[0] == "EnvelopeButton", Game.Shown("Interface/" + open[1]));
            Game.Run("wait 0.6");
            Assert.True(Game.Shown("Interface/" + open[1]) && !Game.Shown("Interface/MainMenuPanel"), open[0]);
            Game.Click(open[1] + "BackButton");
            Assert.True(Game.Shown("Interface/MainMenuPanel") && !Game.Shown("Interface/" + open[1]), open[1]);
        }
    }

    [Fact]
    public void BackKeyAsksToQuitClosesTheQuestionAndLeavesPanels()
    {
        Game.Start();
        // On the main menu, the first back opens the quit question and a second back closes it.
        Game.Run("back");
        Assert.True(Game.Shown("Interface/BlurBgPanel"));
        Assert.Equal("Are you sure you want to quit?", Game.Text("Interface/BlurBgPanel/AlertPanel/InformationText"));
        Game.Run("back");
        Assert.False(Game.Shown("Interface/BlurBgPanel"));

        Game.Click("SettingsButton");
        // With a panel open, back returns to the main menu instead of asking to quit.
        Game.Run("back");
        Assert.True(Game.Shown("Interface/MainMenuPanel") && !Game.Shown("Interface/SettingsPanel"));

        // From the main menu, back followed by the exit button asks the engine to quit.
        Game.Run("back", "click ExitGameButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsTogglesSaveAndTheNextStartShowsThem()
    {
        // The on buttons move each setting away from its default and the off buttons move it back.
        // After a restart, the shown buttons must match the saved settings.
        string[] on = { "MusicSettings/GameSoundButtonOn", "MusicSettings/EffectsOn", "GraphicsPanel/GraphicsOn", "SteeringPanel/TouchControlOn" };
        string[] off = { "MusicSettings/GameSoundButtonOff", "MusicSettings/EffectsOff", "GraphicsPanel/GraphicsOff", "SteeringPanel/GyroscopeOn" };
        Game.Start();
        Game.Click("SettingsButton");
        foreach (string button in on)
            Game.Click(Path.GetFileName(button), 0.1f);
        Assert.False(Data.sfx || Data.music);
        Assert.Equal("Simple", Data.quality);
        Assert.Equal("Gyroscope", Data.controlType);
        // Every StartUp audio source is muted, not only the music.
        Assert.All(Game.Find("StartUp").GetComponentsInChildren<AudioSource>(), s => Assert.True(s.mute));

        // keepPrefs keeps the saved file, so this start reads the settings the clicks above saved.
        Game.Start(keepPrefs: true);
        Game.Click("SettingsButton");
        Assert.All(off, b => Assert.True(Game.Shown("Interface/SettingsPanel/" + b), b));
        Assert.All(on, b => Assert.False(Game.Shown("Interface/SettingsPanel/" + b), b));
        // Gyroscope steering also turns the gyro on at start.
        Assert.True(Input.gyro.enabled);
        AudioSource music = Game.Find("StartUp").GetComponentsInChildren<AudioSource>()[0];
        // The music keeps playing while muted instead of stopping.
        Assert.True(music.isPlaying && music.mute);

        foreach (string button in off)
            Game.Click(Path.GetFileName(button), 0.1f);
        Assert.True(Data.sfx && Data.music && !music.mute);
        Assert.Equal("Fantastic", Data.quality);
        Assert.Equal("WheelLeftPedalsRight", Data.controlType);
    }
}
