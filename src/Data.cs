/*
 * Keeps game-wide settings in static fields and parses Resources/Data into a tree of DataNode
 * entries, one level per path segment, with each value on the node of the last segment. Load
 * clears Shared first, so a second call rebuilds the tree instead of merging into it.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Data
{
    public static string scene = "Menu";
    public static bool splash = true;
    public static bool controllerUseDetected;
    public static bool sfx = true;
    public static bool music = true;
    public static string quality = "Fantastic";
    public static string controlType = "WheelLeftPedalsRight";
    public static bool isAdActive = true;
    public static Dictionary<string, DataNode> Shared = new Dictionary<string, DataNode>();

    /// <summary>
    /// Reads Resources/Data: one "Category/Item/Field=value" a line, "#" starts a comment.
    /// </summary>
    public static void Load()
    {
        Shared.Clear();
        foreach (string raw in Resources.Load<TextAsset>("Data").text.Split('\n'))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("#") || eq < 0)
                continue;

            Dictionary<string, DataNode> level = Shared;
            DataNode node = null;
            // For "Cars/Red/Price=100" this finds or creates Cars, then Red, then Price, and ends
            // with node on Price.
            foreach (string key in line.Substring(0, eq).Split('/'))
            {
                if (!level.TryGetValue(key, out node))
                    level[key] = node = new DataNode();
                level = node.d;
            }
            node.s = line.Substring(eq + 1);
            // The invariant culture makes "1.5" parse the same on every device, and text that is
            // not a number leaves f at 0.
            float.TryParse(node.s, NumberStyles.Float, CultureInfo.InvariantCulture, out node.f);
        }
        InterfaceScript.Log("[Data] Veri dosyası yüklendi: " + Shared.Count + " kategori.");
    }
}
