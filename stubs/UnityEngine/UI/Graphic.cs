// Stand-in for the engine's UI Graphic and MaskableGraphic (UnityEngine.UI): the colour a UI
// element is drawn with; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;

        // The texture the element draws with; none unless the component has one.
        public virtual Texture mainTexture => null;
    }

    public abstract partial class MaskableGraphic : Graphic { }
}
