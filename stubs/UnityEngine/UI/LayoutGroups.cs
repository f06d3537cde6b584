// Stand-in for the engine's UI layout groups (UnityEngine.UI): GridLayoutGroup keeps its settings;
// no layout runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class LayoutGroup : UIBehaviour { }

    public partial class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] int m_ConstraintCount = 2;

        // At least 1, as the engine keeps it.
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Mathf.Max(1, value); }
    }
}
