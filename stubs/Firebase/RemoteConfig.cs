// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): the values are read from a local JSON
// file, a flat object of key -> value, named by the FIREBASE_REMOTE_CONFIG_FILE environment
// variable. With no such file, or no such key, a value reads as the empty string and 0.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly string mValue;

        internal ConfigValue(string value) { mValue = value; }

        public string StringValue => mValue ?? string.Empty;

        // As in Firebase, a value that is not a whole number cannot be read as one.
        public long LongValue => StringValue.Length == 0 ? 0 : long.Parse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public static class FirebaseRemoteConfig
    {
        const string FileVariable = "FIREBASE_REMOTE_CONFIG_FILE";

        public static ConfigValue GetValue(string key) => GetValue(key, null);

        // The file holds one namespace, so the namespace is not looked at.
        public static ConfigValue GetValue(string key, string configNamespace)
        {
            string path = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return new ConfigValue(null);

            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(path));
            if (!document.RootElement.TryGetProperty(key, out JsonElement value) || value.ValueKind == JsonValueKind.Null) return new ConfigValue(null);
            return new ConfigValue(value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText());
        }
    }
}
