// Stand-in for Unity's PlayerPrefs (engine not available here): kept in memory and written on every
// change to Path.Combine(Application.persistentDataPath, "playerprefs.json") as
// {"ints":{...},"floats":{...},"strings":{...}}; read on first use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Store Prefs
        {
            get
            {
                if (store == null) Reload();
                return store;
            }
        }

        /// <summary>Drops the memory copy and reads the file again, as a restarted game would.</summary>
        internal static void Reload()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));

        public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);

        public static void DeleteKey(string key) { DeleteOthers(key); Save(); }

        public static void DeleteAll() { store = new Store(); Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each Set here rewrites the whole file at once, unlike Unity, which writes changes to
        /// disk only on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { DeleteOthers(key); Prefs.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { DeleteOthers(key); Prefs.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { DeleteOthers(key); Prefs.strings[key] = value; Save(); }

        static void DeleteOthers(string key) { Prefs.ints.Remove(key); Prefs.floats.Remove(key); Prefs.strings.Remove(key); }
    }
}
