// Stand-in for the engine's script life cycle (UnityEngine): Awake and OnEnable when a behaviour
// becomes active, OnDisable, Start before the first Update, and destruction at the end of the
// frame with OnDestroy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly List<GameObject> sLive = new List<GameObject>();
        static readonly List<MonoBehaviour> sStartQueue = new List<MonoBehaviour>();
        static readonly List<(Object obj, float time)> sDestroyQueue = new List<(Object, float)>();

        internal static void Reset()
        {
            sLive.Clear();
            sStartQueue.Clear();
            sDestroyQueue.Clear();
        }

        internal static void Register(GameObject go) => sLive.Add(go);

        internal static void Unregister(GameObject go) => sLive.Remove(go);

        internal static IEnumerable<GameObject> LiveObjects() => sLive.ToArray().Where(g => !g.mDestroyed && !g.IsAssetRoot());

        // The object became active in the hierarchy: wake and enable its behaviours and its
        // active children's.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.mDestroyed) Awaken(c);
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Messages.Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.mEnableCalled && !mb.mDestroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            mb.mEnableCalled = true;
            Messages.Send(mb, "OnEnable", null);
            if (!mb.mStarted && !mb.mStartQueued)
            {
                mb.mStartQueued = true;
                sStartQueue.Add(mb);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            mb.mEnableCalled = false;
            Messages.Send(mb, "OnDisable", null);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
            Coroutines.StopAllOn(go);
            foreach (MonoBehaviour mb in go.ComponentList.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.mEnableCalled) Disable(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject == null || !mb.gameObject.activeInHierarchy || mb.gameObject.IsAssetRoot()) return;
            if (mb.enabled && !mb.mEnableCalled) Enable(mb);
            else if (!mb.enabled && mb.mEnableCalled) Disable(mb);
        }

        // Start for every behaviour enabled since the last frame, before its first Update.
        internal static void RunStarts()
        {
            while (sStartQueue.Count > 0)
            {
                MonoBehaviour[] pending = sStartQueue.ToArray();
                sStartQueue.Clear();
                foreach (MonoBehaviour mb in pending)
                {
                    mb.mStartQueued = false;
                    if (mb.mDestroyed || mb.mStarted || !mb.mEnableCalled) continue;
                    mb.mStarted = true;
                    if (Messages.Call(mb, "Start", null) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (MonoBehaviour mb in go.ComponentList.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.mStarted && mb.mEnableCalled && !mb.mDestroyed) Messages.Send(mb, message, null);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float time) => sDestroyQueue.Add((obj, time));

        internal static void RunDestroys()
        {
            var due = sDestroyQueue.Where(d => d.time <= Time.time).ToList();
            sDestroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject?.ComponentList.Remove(c);
                    break;
                default:
                    obj.mDestroyed = true;
                    break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            bool wasActive = go.activeInHierarchy && !go.IsAssetRoot();
            if (wasActive) Deactivate(go);
            DestroyTree(go);
            Transform t = go.transform;
            if (t.parent != null) t.parent.Children.Remove(t);
            else go.mScene?.Roots.Remove(go);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.ComponentList.ToArray()) DestroyComponent(c);
            go.mDestroyed = true;
            sLive.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.mEnableCalled) Disable(mb);
                Coroutines.StopAllOn(mb);
                if (mb.mAwoken) Messages.Send(mb, "OnDestroy", null);
            }
            c.mDestroyed = true;
        }
    }
}
