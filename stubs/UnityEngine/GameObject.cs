// Stand-in for the engine's GameObject (UnityEngine): components, activity, tag and layer,
// component lookups through the hierarchy and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> ComponentList = new List<Component>();
        bool mActiveSelf = true;
        internal bool IsAsset;            // loaded prefab: no life cycle runs on it
        internal SceneData mScene;        // set on root objects; children use their root's

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.Attach(this);
            ComponentList.Add(t);
            mScene = SceneManager.SceneForNewObjects;
            mScene?.Roots.Add(this);
            Lifecycle.Register(this);
        }

        internal void MakeAsset()
        {
            IsAsset = true;
            mScene?.Roots.Remove(this);
            mScene = null;
            Lifecycle.Unregister(this);
        }

        public Transform transform => (Transform)ComponentList[0];

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any value is stored here, while Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.mActiveSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            bool now = activeInHierarchy;
            if (!IsAssetRoot())
            {
                if (!was && now) Lifecycle.Activate(this);
                else if (was && !now) Lifecycle.Deactivate(this);
            }
        }

        internal void SetActiveSilently(bool value) => mActiveSelf = value;

        internal bool IsAssetRoot() => transform.root.gameObject.IsAsset;

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added here, while Unity adds
                // every type the attribute names.
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            if (type == typeof(RectTransform))
            {
                return ReplaceTransformWithRect();
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Serialized.FillEmpty(c);
            c.Attach(this);
            ComponentList.Add(c);
            if (activeInHierarchy && !IsAssetRoot()) Lifecycle.Awaken(c);
            return c;
        }

        internal RectTransform ReplaceTransformWithRect()
        {
            if (transform is RectTransform existing) return existing;
            var rect = new RectTransform();
            rect.Attach(this);
            rect.TakeOver(transform);
            ComponentList[0] = rect;
            return rect;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => ComponentList.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.mDestroyed);

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Descendants(includeInactive).SelectMany(g => g.ComponentList).Where(c => c is T && !c.mDestroyed).Cast<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        // This object and every descendant, depth first; inactive ones only when asked for.
        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.Children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Descendants(includeInactive)) yield return g;
            }
        }

        // ---- messages ----

        // As the engine does by default, a message no script receives is an error.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in ComponentList.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.mDestroyed) continue;
                received |= Messages.Send(mb, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
