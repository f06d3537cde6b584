// Stand-in for the engine's UI ScrollRect (UnityEngine.UI): the content it scrolls; no scrolling.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}
