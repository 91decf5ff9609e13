// Stand-in for UnityEngine.PlayerPrefs (Unity engine): the save game, kept in a file in the folder that the
// setting GAME_PREFS_DIR (or PlayerPrefs.Folder) names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;
        static string folder;

        /// <summary>The folder that holds the save file; set before the game starts.</summary>
        public static string Folder
        {
            get { return folder ?? Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs"); }
            set
            {
                folder = value;
                values = null;
            }
        }

        /// <summary>
        /// Values go to one JSON file, unlike Unity, which keeps them in a per-platform store such
        /// as the registry on Windows.
        /// </summary>
        static string FilePath { get { return Path.Combine(Folder, "playerprefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static void DeleteKey(string key)
        {
            dirty |= Values.Remove(key);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static void Save()
        {
            dirty = true;
            Flush();
        }

        internal static void Flush()
        {
            if (!dirty || values == null) return;
            dirty = false;
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
