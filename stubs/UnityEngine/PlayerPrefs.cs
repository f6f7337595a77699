// Stand-in for UnityEngine.PlayerPrefs (not the engine): saved to the JSON file that the
// PLAYERPREFS_PATH setting names (playerprefs.json in the working folder when unset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json"; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return _values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s:" + value; }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f:");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// The file is written only by this call, whereas Unity also writes preferences when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        private static string Get(string key, string kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(2) : null;
        }
    }
}
