// Stand-in for the engine's UI Text (UnityEngine.UI): keeps its string; null reads back as "".
namespace UnityEngine.UI
{
    public partial class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
