// Plain stand-ins of Unity's saved preferences and its remote-settings service (which can't be
// had here: the host delivers the values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in a small text file of key=value lines, whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        static string file = "prefs.txt";
        static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>Answers the values that the host has delivered, else the default.</summary>
    public static class RemoteSettings
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static event Action Updated;

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out float v) ? v : defaultValue;

        /// <summary>Host side: a remote value arrives.</summary>
        public static void Deliver(string key, float value)
        {
            values[key] = value;
            Updated?.Invoke();
        }

        internal static void Clear()
        {
            values.Clear();
            Updated = null;
        }
    }
}
