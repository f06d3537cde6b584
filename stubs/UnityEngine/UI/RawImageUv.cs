// Stand-in for the engine's RawImage.uvRect (UnityEngine.UI): the part of the texture shown, in
// texture coordinates; the whole texture by default.
namespace UnityEngine.UI
{
    public partial class RawImage
    {
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
    }
}
