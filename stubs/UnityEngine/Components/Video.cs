// Stand-in for the engine's VideoPlayer (UnityEngine.Video): keeps the source the game chooses; no video is played.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public partial class VideoPlayer : Behaviour
    {
        [SerializeField] VideoSource m_Source = VideoSource.VideoClip;
        [SerializeField] VideoClip m_Clip;
        [SerializeField] string m_Url = "";

        public VideoSource source { get => m_Source; set => m_Source = value; }
        public VideoClip clip { get => m_Clip; set => m_Clip = value; }
        public string url { get => m_Url; set => m_Url = value ?? ""; }
    }
}
