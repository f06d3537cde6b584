// Stand-in for the engine's PlayerPrefs (UnityEngine): a JSON file in persistentDataPath, written
// on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            Read().TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        // Every change is already on disk.
        public static void Save() { }
    }
}
