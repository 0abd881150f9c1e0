// Stand-in for the Unity engine: time, input, the application and screen, the log, PlayerPrefs
// (kept in a file) and Resources (data files beside the program and the host's prefabs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        // The frame's time in Update, the fixed step in FixedUpdate.
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // A touch that the host gives lasts one frame, in phase Began.
    public static class Input
    {
        internal static bool pending;
        static Touch[] current = new Touch[0];

        internal static void Begin()
        {
            current = pending ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0];
            pending = false;
        }

        public static int touchCount { get { return current.Length; } }

        public static Touch[] touches { get { return current; } }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        French,
        German,
        Japanese,
        Korean,
        Spanish,
        Unknown,
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        // From the machine's locale.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name.StartsWith("zh"))
                    return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                while (!culture.IsNeutralCulture && culture.Parent != CultureInfo.InvariantCulture)
                    culture = culture.Parent;
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    // Set by the host.
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class LayerMask
    {
        // From the layer names that the host registers, -1 for others.
        public static int NameToLayer(string layerName)
        {
            return Host.layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public static class PlayerPrefs
    {
        static string folder = AppContext.BaseDirectory;
        static Dictionary<string, int> values;

        // Where the file PlayerPrefs.txt is kept; the host may point it elsewhere.
        public static string Folder
        {
            get { return folder; }
            set { folder = value; values = null; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    string path = Path.Combine(folder, "PlayerPrefs.txt");
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            values[parts[0]] = int.Parse(parts[1]);
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "PlayerPrefs.txt"), lines);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // A TextAsset from Resources/PATH.json or .txt beside the program, else a prefab that the
        // host registered under that path, else null.
        public static Object Load(string path)
        {
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                    return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return Host.resources.TryGetValue(path, out Object prefab) ? prefab : null;
        }
    }
}
