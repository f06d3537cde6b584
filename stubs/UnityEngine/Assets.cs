// Stand-in for the engine's asset types (UnityEngine): what Resources.Load gives for a text file
// or a blank art placeholder.
namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public partial class Texture : Object { }

    public partial class Texture2D : Texture { }

    public partial class Sprite : Object { }

    public partial class Material : Object { }

    public partial class AudioClip : Object { }

    public partial class ScriptableObject : Object { }
}

namespace UnityEngine.Video
{
    public partial class VideoClip : Object { }
}
