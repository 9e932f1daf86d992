// Stand-in for the Unity engine: time, logging, application, screen, quality, input, player prefs, resources and audio.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Print(message); }
        public static void LogWarning(object message) { Print("Warning: " + message); }
        public static void LogError(object message) { Print("Error: " + message); }

        internal static void Print(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.Logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// In this stub this only logs the address, unlike Unity, which opens it in the system's
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Print("[Application] OpenURL " + url); }
        public static void Quit() { Engine.QuitRequested = true; PlayerPrefs.Save(); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class QualitySettings
    {
        internal static int level = 5;
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        /// <summary>
        /// This stub ignores applyExpensiveChanges; Unity uses it to decide whether costly changes
        /// such as anti-aliasing are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public class Gyroscope
    {
        public bool enabled;
    }

    public static class Input
    {
        public static readonly Gyroscope gyro = new Gyroscope();
        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
        public static int touchCount { get { return Engine.Touches.Count; } }
        /// <summary>
        /// Here fingerId is just the index, unlike Unity, where it identifies one finger across
        /// frames and need not match the finger's place in the touch list.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { fingerId = index, position = Engine.Touches[index] }; }
    }

    /// <summary>Player prefs kept in a text file of key=value lines: $PLAYERPREFS, or playerprefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(Path))
                {
                    foreach (string line in File.ReadAllLines(Path).Where(l => l.Contains("=")))
                    {
                        prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }

        /// <summary>
        /// All types share one string store in this stub, so GetInt or GetFloat reads a value
        /// written by any setter if it parses, unlike Unity, which gives the default for a key
        /// stored as another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float v;
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void Save() { File.WriteAllLines(Path, Prefs.Select(p => p.Key + "=" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Prefabs and clips the host registers; otherwise a file under Resources beside the program.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (registered.TryGetValue(path, out asset)) return asset as T;
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = System.IO.Path.GetFileName(path) } as T;
            return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, isPlaying;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// The body is empty in this stub: nothing plays and isPlaying is left as it was, unlike
        /// Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip shot) { }
    }
}
