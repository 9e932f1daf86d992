using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh engine and a fresh player prefs file, and types
/// the host's commands.
/// </summary>
static class Game
{
    public static void Start(string scene = "StartUpScreen", bool keepPrefs = false)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        if (!keepPrefs)
            File.Delete(prefs);
        Engine.Reset();
        Data.scene = "Menu";
        Data.splash = true;
        CurrentBase.ActionType = CurrentBase.ActionTypes.None;
        CurrentBase.LastRaceType = CurrentBase.RaceTypes.None;
        InterfaceScript.isPause = false;
        Scenes.Register();
        Engine.LoadScene(scene);
        Run("wait 2");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
    }

    /// <summary>Taps a button, then lets the panels it opens finish their reveal.</summary>
    public static void Click(string name, float wait = 1)
    {
        Run("click " + name, "wait " + wait);
    }

    public static GameObject Find(string path)
    {
        return Engine.FindPath(path);
    }

    public static bool Shown(string path)
    {
        GameObject go = Find(path);
        return go != null && go.activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public static bool Logged(string part)
    {
        return Engine.Logs.Any(l => l.Contains(part));
    }
}
