// Stand-in for how the engine calls a script's messages (UnityEngine): found by name at any
// access level on the most derived type that declares them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags cFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> sCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (sCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo[] declared = Array.FindAll(t.GetMethods(cFlags), m => m.Name == name && m.GetParameters().Length <= 1);
                if (declared.Length > 0) { found = declared; break; }
            }
            return sCache[(type, name)] = found;
        }

        // Calls the message with the value when it takes one argument, without it when it takes none.
        internal static object Call(object target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo method = Array.Find(methods, m => m.GetParameters().Length == (value != null ? 1 : 0)) ?? (methods.Length > 0 ? methods[0] : null);
            if (method == null) return null;
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Send(object target, string name, object value)
        {
            if (Find(target.GetType(), name).Length == 0) return false;
            Call(target, name, value);
            return true;
        }

        internal static IEnumerator InvokeForEnumerator(object target, string name, object value) =>
            Find(target.GetType(), name).Length == 0 ? null : Call(target, name, value) as IEnumerator;
    }
}
