// Stand-in for the engine's UnityEvent (UnityEngine.Events): persistent calls (a target object and
// a method name, as a prefab binds them) run first, then the listeners added in code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;     // a fixed argument; null passes the event's own
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName, object argument) =>
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent(object dynamicArgument)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object argument = call.argument ?? dynamicArgument;
                MethodInfo method = FindMethod(call.target.GetType(), call.methodName, argument);
                if (method == null)
                {
                    Debug.LogError("Missing method " + call.methodName + " on " + call.target.name);
                    continue;
                }
                method.Invoke(call.target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
        }

        static MethodInfo FindMethod(Type type, string name, object argument)
        {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != name) continue;
                ParameterInfo[] parameters = m.GetParameters();
                // On a UnityEvent<T0> with a non-null argument and no fixed one, a parameterless
                // method is never found and the error is logged; Unity binds each persistent call
                // by its stored mode and can call a void method from a generic event.
                if (parameters.Length == 0 && argument == null) return m;
                if (parameters.Length == 1 && argument != null && parameters[0].ParameterType.IsInstanceOfType(argument)) return m;
            }
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => mListeners.Add(call);

        public void RemoveListener(UnityAction call) => mListeners.Remove(call);

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction listener in mListeners.ToArray()) listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => mListeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => mListeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> listener in mListeners.ToArray()) listener(arg0);
        }
    }
}
