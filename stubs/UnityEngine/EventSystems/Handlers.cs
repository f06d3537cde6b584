// Stand-in for the engine's event handler interfaces (UnityEngine.EventSystems) that the game and
// the UI components implement.
namespace UnityEngine.EventSystems
{
    public partial interface IEventSystemHandler { }

    public partial interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public partial interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
