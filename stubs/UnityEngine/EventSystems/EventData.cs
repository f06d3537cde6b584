// Stand-in for the engine's event data (UnityEngine.EventSystems): BaseEventData and
// PointerEventData, passed to the handlers ExecuteEvents calls.
namespace UnityEngine.EventSystems
{
    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
