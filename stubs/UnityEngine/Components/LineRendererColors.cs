// Stand-in for the engine's LineRenderer colours (UnityEngine): the gradient the line is drawn
// with along its length, read and written as a copy, as the engine does; nothing is drawn.
namespace UnityEngine
{
    public partial class LineRenderer
    {
        [SerializeField] Gradient m_ColorGradient = new Gradient();

        public Gradient colorGradient
        {
            get => (m_ColorGradient ?? new Gradient()).Copy();
            set => m_ColorGradient = (value ?? new Gradient()).Copy();
        }
    }
}
