// Stand-in for the engine's ExecuteEvents (UnityEngine.EventSystems): sends an event to the
// handlers on one GameObject; this is how the host part taps UI.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.EventSystems
{
    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static readonly EventFunction<IPointerClickHandler> sPointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

        public static EventFunction<IPointerClickHandler> pointerClickHandler => sPointerClickHandler;

        // Calls the functor on every component of an active target that implements T (behaviours
        // only when enabled); true when any did. A handler's exception is logged, as the engine does.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            var handlers = new List<T>();
            foreach (Component c in target.ComponentList.ToArray())
            {
                if (c == null || !(c is T handler)) continue;
                if (c is Behaviour b && !b.enabled) continue;
                handlers.Add(handler);
            }
            foreach (T handler in handlers)
            {
                if (handler is Component c && c == null) continue;
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
            }
            return handlers.Count > 0;
        }
    }
}
