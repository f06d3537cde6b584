// Stand-in for the engine's UI Image (UnityEngine.UI): keeps its sprite and fill amount.
namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        public Sprite sprite;

        [SerializeField] float m_FillAmount = 1f;

        // Clamped to 0..1 as the engine does.
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
}
