// Stand-in for the engine's Canvas and CanvasGroup (UnityEngine, UI module): plain state, no rendering.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed partial class Canvas : Behaviour
    {
        public float planeDistance = 100f;
    }

    public sealed partial class CanvasGroup : Behaviour { }
}
