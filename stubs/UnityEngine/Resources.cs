// Stand-in for the engine's Resources (UnityEngine): reads Application.dataPath/Resources. A
// .prefab file (plain JSON, see PrefabLoader) becomes a GameObject, a text file a TextAsset, an art
// file a blank asset named after the file. A missing path gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
        /// <summary>
        /// Only these three extensions load as a TextAsset here. Unity also imports files such as
        /// .bytes, .csv and .html as TextAsset, but this stub's LoadFile returns null for them.
        /// </summary>
        static readonly string[] cTextExtensions = { ".xml", ".txt", ".json" };

        internal static void Reset()
        {
            sLoaded.Clear();
            Texture.sMade.Clear();
        }

        // The objects of a type in memory and not destroyed; the stand-in keeps track of textures only.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Texture.sMade.Where(t => t).OfType<T>().ToArray();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string key = file + "|" + systemTypeInstance.FullName;
            if (sLoaded.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = LoadFile(file, systemTypeInstance);
            if (asset == null || !systemTypeInstance.IsInstanceOfType(asset)) return null;
            return sLoaded[key] = asset;
        }

        static string FindFile(string path)
        {
            // This stub searches only the one Resources folder directly under
            // Application.dataPath. Unity merges every folder named Resources in the project into
            // a single load path.
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && Path.GetExtension(f) != "");
        }

        static Object LoadFile(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (extension == ".prefab")
            {
                using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
                GameObject prefab = PrefabLoader.Load(json.RootElement);
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            if (cTextExtensions.Contains(extension)) asset = new TextAsset(File.ReadAllText(file));
            else if (extension == ".png" || extension == ".jpg") asset = (Object)Activator.CreateInstance(type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D), true);
            else if (extension == ".mat") asset = new Material();
            else if (extension == ".wav" || extension == ".ogg" || extension == ".mp3") asset = new AudioClip();
            else if (extension == ".mp4") asset = new VideoClip();
            else return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    // Builds a prefab from its plain JSON form: { "name", "active", "tag", "layer",
    // "components": [ { "type", "fields": { … } } ], "children": [ … ] }. A reference field holds the
    // path of an object in the same prefab ("" is the root); an asset field a Resources path.
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        internal static GameObject Load(JsonElement json)
        {
            var objects = new Dictionary<string, GameObject>();
            var pending = new List<(object target, JsonElement fields)>();
            GameObject root = Build(json, null, "", objects, pending);
            foreach (var (target, fields) in pending) SetFields(target, fields, objects);
            return root;
        }

        static GameObject Build(JsonElement json, Transform parent, string path, Dictionary<string, GameObject> objects, List<(object, JsonElement)> pending)
        {
            var go = new GameObject(json.GetProperty("name").GetString());
            if (parent == null) go.MakeAsset(); else go.transform.SetParent(parent, false);
            if (json.TryGetProperty("active", out JsonElement active)) go.SetActiveSilently(active.GetBoolean());
            if (json.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            objects[path] = go;
            if (json.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                    if (c.TryGetProperty("fields", out JsonElement fields)) pending.Add((component, fields));
                }
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    string name = child.GetProperty("name").GetString();
                    Build(child, go.transform, path == "" ? name : path + "/" + name, objects, pending);
                }
            }
            return go;
        }

        static Type FindType(string name)
        {
            if (sTypes.TryGetValue(name, out Type found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
            return sTypes[name] = found ?? throw new ArgumentException("Unknown component type in prefab: " + name);
        }

        static void SetFields(object target, JsonElement fields, Dictionary<string, GameObject> objects)
        {
            System.Reflection.FieldInfo[] known = Serialized.Fields(target.GetType());
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                System.Reflection.FieldInfo field = known.FirstOrDefault(f => f.Name == property.Name)
                    ?? throw new ArgumentException("No serialized field " + property.Name + " on " + target.GetType().Name);
                field.SetValue(target, Convert(property.Value, field.FieldType, field.GetValue(target), objects));
            }
        }

        static object Convert(JsonElement value, Type type, object existing, Dictionary<string, GameObject> objects)
        {
            if (value.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                var unityEvent = (Events.UnityEventBase)(existing ?? Activator.CreateInstance(type));
                foreach (JsonElement call in value.EnumerateArray())
                {
                    object argument = call.TryGetProperty("argument", out JsonElement a) ? Plain(a) : null;
                    var targetObject = (GameObject)Reference(call.GetProperty("target").GetString(), typeof(GameObject), objects);
                    string method = call.GetProperty("method").GetString();
                    // The call goes to the first of the object and its components that has the method.
                    Object target = new Object[] { targetObject }.Concat(targetObject.ComponentList)
                        .FirstOrDefault(o => o.GetType().GetMethods().Any(m => m.Name == method)) ?? targetObject;
                    unityEvent.AddPersistentCall(target, method, argument);
                }
                return unityEvent;
            }
            if (typeof(Object).IsAssignableFrom(type)) return Reference(value.GetString(), type, objects);
            if (type.IsEnum) return Enum.Parse(type, value.GetString());
            if (type == typeof(string)) return value.GetString();
            if (type == typeof(bool)) return value.GetBoolean();
            if (type.IsPrimitive) return System.Convert.ChangeType(value.GetDouble(), type);
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = value.EnumerateArray().Select(v => Convert(v, element, null, objects)).ToArray();
                if (!type.IsArray) return Activator.CreateInstance(type, new object[] { CastArray(items, element) });
                return CastArray(items, element);
            }
            if (value.ValueKind == JsonValueKind.Array)
            {
                float[] n = value.EnumerateArray().Select(v => v.GetSingle()).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            }
            object nested = existing ?? Activator.CreateInstance(type, true);
            SetFields(nested, value, objects);
            return nested;
        }

        static Array CastArray(object[] items, Type element)
        {
            Array array = Array.CreateInstance(element, items.Length);
            for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
            return array;
        }

        static object Plain(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Number => value.TryGetInt32(out int i) ? i : (object)value.GetSingle(),
            _ => value.GetString(),
        };

        // A GameObject or component by its path in the prefab, or an asset by its Resources path.
        static Object Reference(string path, Type type, Dictionary<string, GameObject> objects)
        {
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // Else another prefab, by its Resources path, as a prefab may reference one.
                if (!objects.TryGetValue(path, out GameObject go)) go = Resources.Load<GameObject>(path) ?? throw new ArgumentException("No object at path '" + path + "' in prefab");
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            return Resources.Load(path, type);
        }
    }
}
