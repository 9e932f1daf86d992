using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts from Resources/Strings ("Key=Text" lines, English); an unknown key gives the key itself.
/// </summary>
public static class XLocalization
{
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Strings").text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
