// Stand-in for the engine's serialization rules (UnityEngine), used by Instantiate, AddComponent
// and the prefab loader: which fields are serialized, empty instances for a new component's null
// serializable fields, and the deep copy that remaps references inside a cloned hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialized
    {
        const BindingFlags cFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

        static bool IsStandIn(Type t) => t.Assembly == typeof(Object).Assembly;

        // Serialized fields through the type's chain: in the game's types the public and
        // [SerializeField] ones of serializable types; in the stand-in's, all but [NonSerialized].
        internal static FieldInfo[] Fields(Type type)
        {
            if (sFields.TryGetValue(type, out FieldInfo[] found)) return found;
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(cFlags))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (IsStandIn(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)) fields.Add(f);
                }
            }
            return sFields[type] = fields.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array of arrays passes this test, and through the next line so does a list of
            // lists; Unity serializes no nested containers, so such fields are copied and filled
            // in this stub but not by the engine.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return IsStandIn(t) || t.IsDefined(typeof(SerializableAttribute));
            return t.IsDefined(typeof(SerializableAttribute)) && !t.IsAbstract && !typeof(IDictionary).IsAssignableFrom(t);
        }

        // As the engine does for a new component: null lists, arrays and serializable classes become empty.
        internal static void FillEmpty(object target, int depth = 0)
        {
            if (depth > 7 || IsStandIn(target.GetType())) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object empty = EmptyOf(f.FieldType, depth);
                if (empty != null) f.SetValue(target, empty);
            }
        }

        static object EmptyOf(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsInterface) return null;
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            object value = Activator.CreateInstance(t, true);
            FillEmpty(value, depth + 1);
            return value;
        }

        // A deep copy of a serialized value; references to objects inside the clone are remapped.
        internal static object Clone(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Clone(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Clone(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute)) || typeof(Delegate).IsAssignableFrom(type)) return value;
            // The copy takes the value's runtime type, so a subclass held in a field survives
            // cloning here; Unity, without [SerializeReference], rebuilds such a value as the
            // field's declared type.
            object result = Activator.CreateInstance(type, true);
            CopyFields(value, result, map);
            return result;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType())) f.SetValue(target, Clone(f.GetValue(source), map));
        }
    }

    // Instantiate's copy of a hierarchy: objects and components first, then their serialized fields.
    internal static class GameObjectCloner
    {
        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = CreateShell(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component c) Serialized.CopyFields(c, pair.Value, map);
            }
            return clone;
        }

        static GameObject CreateShell(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActiveSilently(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.transform is RectTransform) go.ReplaceTransformWithRect();
            if (parent != null)
            {
                go.mScene?.Roots.Remove(go);
                go.mScene = null;
                go.transform.SetParentDirect(parent);
                parent.Children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.ComponentList.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.ComponentList.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.Children) CreateShell(child.gameObject, go.transform, map);
            return go;
        }
    }
}
