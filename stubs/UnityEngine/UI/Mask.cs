// Stand-in for the engine's UI Mask (UnityEngine.UI): whether the masking graphic is shown; no masking.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public partial class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }
}
