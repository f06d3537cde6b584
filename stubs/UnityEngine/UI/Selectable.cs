// Stand-in for the engine's UI Selectable (UnityEngine.UI): the base of the controls, with
// `interactable`.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public virtual bool IsInteractable() => interactable;
    }
}
