// Stand-in for the engine's EventSystem (UnityEngine.EventSystems): the current one and whether
// the pointer is over UI, which the host part (tests, example) sets; no input module or raycasting.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        // Enabled event systems in the order they were enabled; the first is the current one.
        static readonly List<EventSystem> sEnabled = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                sEnabled.RemoveAll(e => e == null);
                return sEnabled.Count > 0 ? sEnabled[0] : null;
            }
            set
            {
                int index = sEnabled.IndexOf(value);
                if (index < 0) return;
                sEnabled.RemoveAt(index);
                sEnabled.Insert(0, value);
            }
        }

        // Host-side: what IsPointerOverGameObject answers (set by tests/example as a tap on UI would).
        [System.NonSerialized] public bool pointerOverGameObject;

        public bool IsPointerOverGameObject() => pointerOverGameObject;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!sEnabled.Contains(this)) sEnabled.Add(this);
        }

        protected override void OnDisable()
        {
            sEnabled.Remove(this);
            base.OnDisable();
        }

    }
}
