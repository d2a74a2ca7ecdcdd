// Stand-in for Unity's PlayerPrefs: ints and strings by key in one JSON file, PlayerPrefs.json in
// Application.persistentDataPath; read on first use (again after Host.Reset), written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _Store;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Store Data
        {
            get
            {
                if (_Store == null)
                    _Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return _Store;
            }
        }

        internal static void Unload() { _Store = null; }

        public static int GetInt(string key, int defaultValue) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue)
        {
            return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key); }

        public static void SetInt(string key, int value)
        {
            Data.Strings.Remove(key);
            Data.Ints[key] = value;
            // Each change rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save or a normal quit.
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.Ints.Remove(key);
            Data.Strings[key] = value;
            Save();
        }

        // Written through a temporary file so a crash never leaves half a file.
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            string temp = FilePath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(Data));
            File.Move(temp, FilePath, true);
        }
    }
}
