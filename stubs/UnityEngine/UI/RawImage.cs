// Stand-in for the engine's UI RawImage (UnityEngine.UI): keeps the texture it shows.
namespace UnityEngine.UI
{
    public partial class RawImage : MaskableGraphic
    {
        public Texture texture;

        public override Texture mainTexture => texture;
    }
}
