/*
 * Runs the game without a window from standard input. Main registers the scenes built in code,
 * loads the scene named by the first argument or StartUpScreen, and runs three frames. It then
 * passes each input line to Commands.Run until input ends, a command returns false or
 * Engine.QuitRequested is set. A command only changes shared engine state (KeysDown, Touches,
 * object activation, button listeners), and Run then steps the engine in fixed 1/30 s frames, so
 * its effects appear after that stepping. Screen and Print report the active hierarchy and the
 * audible sounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The player's typed commands, one a line. Each command runs at least one frame of 1/30 s.
/// </summary>
public static class Commands
{
    const float Step = 1f / 30f;
    const string Usage = "Commands: click NAME | back | wait SECONDS | drive PATH | touch X Y [X Y] | release | open PATH | tooltip [TEXT] | screen | quit";

    /// <summary>
    /// Runs one command line; false once the player or the game asked to quit.
    /// </summary>
    public static bool Run(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
        // "click   PlayButton" gives two words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame; it only reports whether the game is still running.
        if (words.Length == 0)
            return !Engine.QuitRequested;
        // rest is everything after the command word, inner spaces kept, so "open Interface/Main
        // Menu" keeps "Interface/Main Menu". The line is trimmed first so that the first word
        // starts at index 0 for Substring.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        // Every command except a valid wait leaves this at one step, so it advances exactly one
        // frame.
        float seconds = Step;

        switch (words[0])
        {
            case "quit":
                return false;
            case "click":
                Click(rest);
                break;
            case "back":
                Engine.KeysDown.Add(KeyCode.Escape);
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same under any system locale. A bad
                // number prints the usage and runs no frame.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine(Usage);
                    return true;
                }
                break;
            case "drive":
                // Only the first object tagged Player is moved. Its position is set to the
                // target's; its rotation is untouched.
                GameObject car = GameObject.FindWithTag("Player"), target = Engine.FindPath(rest);
                if (car == null || target == null)
                    Console.WriteLine("drive: " + (car == null ? "no car (tag Player)" : rest + " not found"));
                else
                    car.transform.position = target.transform.position;
                break;
            case "touch":
                float[] xy = new float[words.Length - 1];
                // Only 2 or 4 numbers (one or two touch points) are accepted. The Select lambda
                // writes each parsed value into xy[i], and All stops at the first value that fails
                // to parse.
                if ((xy.Length != 2 && xy.Length != 4) || !words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out xy[i])).All(ok => ok))
                {
                    Console.WriteLine(Usage);
                    return true;
                }
                // A touch replaces the touch points held so far; they stay in the list until
                // release or the next touch.
                Engine.Touches.Clear();
                for (int i = 0; i < xy.Length; i += 2)
                    Engine.Touches.Add(new Vector2(xy[i], xy[i + 1]));
                break;
            case "release":
                Engine.Touches.Clear();
                break;
            case "open":
                GameObject go = Engine.FindPath(rest);
                if (go == null)
                    Console.WriteLine("open: " + rest + " not found");
                else
                    go.SetActive(true);
                break;
            case "tooltip":
                // With text, the tooltip is shown at the origin; a bare "tooltip" hides it.
                BoundTooltipItem tooltip = BoundTooltipItem.Instance;
                if (tooltip == null)
                    Console.WriteLine("tooltip: no tooltip item");
                else if (rest.Length > 0)
                    tooltip.ShowTooltip(rest, Vector3.zero);
                else
                    tooltip.HideTooltip();
                break;
            case "screen":
                Screen();
                break;
            // An unknown word prints the usage and runs no frame.
            default:
                Console.WriteLine(Usage);
                return true;
        }

        // Frames of 1/30 s until the time asked for has passed (unscaled: a pause does not stretch it).
        float passed = 0f;
        // do-while runs at least one frame, even for "wait 0". The 1e-4 margin absorbs float
        // drift: for "wait 0.1", three additions of 1/30 can come out just under 0.1, and without
        // the margin a fourth frame would run.
        do
        {
            Engine.Frame(Step);
            passed += Step;
        }
        while (passed < seconds - 1e-4f && !Engine.QuitRequested);
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Taps the active, interactable button of that name, or says why none can be tapped.
    /// </summary>
    static void Click(string name)
    {
        // Searches every object under the roots, inactive ones included, for an exact name match
        // that carries a Button.
        Button[] buttons = Engine.Roots.SelectMany(All).Where(g => g.name == name)
            .Select(g => g.GetComponent<Button>()).Where(b => b != null).ToArray();
        Button ready = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable);
        // Reasons are checked in order (none found, none active, none interactable, no listeners),
        // so the first failing one is printed. Only the first ready button is pressed.
        if (buttons.Length == 0)
            Console.WriteLine("click: " + name + " not found");
        else if (!buttons.Any(b => b.gameObject.activeInHierarchy))
            Console.WriteLine("click: " + name + " not active");
        else if (ready == null)
            Console.WriteLine("click: " + name + " not interactable");
        else if (ready.onClick.ListenerCount == 0)
            Console.WriteLine("click: " + name + " has no listener yet");
        else
            ready.onClick.Invoke();
    }

    /// <summary>
    /// Every active object's path with its text, button state, image sprite and colour; then the
    /// sounds playing.
    /// </summary>
    static void Screen()
    {
        foreach (GameObject root in Engine.Roots)
            Print(root, root.name);
        // AudioSources are gathered across all roots. A source counts only if it is playing, not
        // muted and the global listener volume is above zero.
        foreach (AudioSource source in Engine.Roots.SelectMany(r => r.GetComponentsInChildren<AudioSource>()))
        {
            if (source.isPlaying && !source.mute && AudioListener.volume > 0f)
                Console.WriteLine("playing: " + (source.clip != null ? source.clip.name : "?") + " volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture) + (source.loop ? " loop" : ""));
        }
    }

    static void Print(GameObject go, string path)
    {
        // Skipping an inactive object also skips its whole subtree, so every printed path is
        // active in the hierarchy.
        if (!go.activeSelf)
            return;
        StringBuilder line = new StringBuilder(path);
        Text text = go.GetComponent<Text>();
        Button button = go.GetComponent<Button>();
        Image image = go.GetComponent<Image>();
        if (text != null)
            line.Append(" \"" + text.text + "\"");
        if (button != null)
            line.Append(button.interactable ? " [button]" : " [button, not interactable]");
        if (image != null)
        {
            Color c = image.color;
            line.Append(string.Format(CultureInfo.InvariantCulture, " image {0} ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})",
                image.sprite != null ? image.sprite.name : "none", c.r, c.g, c.b, c.a));
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
            Print(child.gameObject, path + "/" + child.name);
    }

    /// <summary>
    /// Depth-first, parent before children, and inactive objects included. Click relies on this to
    /// report "not active" rather than "not found".
    /// </summary>
    static IEnumerable<GameObject> All(GameObject go)
    {
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject below in All(child.gameObject))
                yield return below;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "StartUpScreen");
        // The loaded scene runs up to three frames, fewer if it asks to quit, before any command
        // is read.
        for (int i = 0; i < 3 && !Engine.QuitRequested; i++)
            Engine.Frame();

        string line;
        // ReadLine returns null at the end of input, which ends the session.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line))
                break;
        }
    }
}
