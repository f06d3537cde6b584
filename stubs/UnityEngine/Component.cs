// Stand-in for the engine's Component, Behaviour and MonoBehaviour (UnityEngine): the parts a
// script reaches through its object, enabling, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        [NonSerialized] GameObject mGameObject;

        internal void Attach(GameObject go) => mGameObject = go;

        public GameObject gameObject => mGameObject;

        public Transform transform => mGameObject?.transform;

        public override string name { get => mGameObject != null ? mGameObject.name : base.name; set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }

        public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }

        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => mGameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => mGameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => mGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => mGameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();
    }

    public partial class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get => mEnabled;
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour mb) Lifecycle.EnabledChanged(mb);
            }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        // Life cycle state kept by Lifecycle.
        [NonSerialized] internal bool mAwoken, mEnableCalled, mStarted, mStartQueued;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.InvokeForEnumerator(this, methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.MethodName == methodName);

        public void Invoke(string methodName, float time) => Coroutines.Invoke(this, methodName, time);
    }
}
