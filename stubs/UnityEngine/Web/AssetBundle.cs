// Stand-in for the engine's AssetBundle (UnityEngine): a bundle file here is a JSON document
// { "assets": { "<name>": <prefab JSON> } }; its prefabs are made by PrefabLoader when loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        // Bundles loaded and not yet unloaded, by full file path.
        static readonly Dictionary<string, AssetBundle> sLoaded = new Dictionary<string, AssetBundle>(StringComparer.Ordinal);

        [NonSerialized] string mPath;
        [NonSerialized] JsonDocument mDocument;
        [NonSerialized] readonly List<(string key, JsonElement json)> mEntries = new List<(string, JsonElement)>();
        [NonSerialized] readonly Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

        AssetBundle() { }

        // Null, with an error, for a missing or unreadable file, or one whose bundle is still loaded.
        public static AssetBundle LoadFromFile(string path)
        {
            string full;
            try { full = Path.GetFullPath(path); }
            catch (Exception) { full = path ?? ""; }
            if (sLoaded.ContainsKey(full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllBytes(full));
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new JsonException("not an object");
            }
            catch (Exception)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var bundle = new AssetBundle { mPath = full, mDocument = doc, name = Path.GetFileName(full) };
            if (doc.RootElement.TryGetProperty("assets", out JsonElement assets) && assets.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in assets.EnumerateObject()) bundle.mEntries.Add((p.Name, p.Value));
            }
            sLoaded[full] = bundle;
            return bundle;
        }

        // Asset names match without regard to case, by full name or by file name.
        public T LoadAsset<T>(string name) where T : Object
        {
            foreach (var entry in mEntries)
            {
                if (string.Equals(entry.key, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(entry.key), name, StringComparison.OrdinalIgnoreCase))
                {
                    if (Get(entry.key, entry.json) is T found) return found;
                }
            }
            return null;
        }

        public T[] LoadAllAssets<T>() where T : Object =>
            mEntries.Select(e => Get(e.key, e.json)).OfType<T>().ToArray();

        // Frees the bundle; with true, the assets loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in mAssets.Values) if (asset != null) Lifecycle.DestroyNow(asset);
            }
            mAssets.Clear();
            if (mPath != null && sLoaded.TryGetValue(mPath, out AssetBundle b) && ReferenceEquals(b, this)) sLoaded.Remove(mPath);
            mDocument?.Dispose();
            mDocument = null;
            mEntries.Clear();
            mDestroyed = true;
        }

        // The same asset object each time it is asked for.
        Object Get(string key, JsonElement json)
        {
            if (!mAssets.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = PrefabLoader.Load(json);
                mAssets[key] = asset;
            }
            return asset;
        }
    }
}
