// Stand-in for the engine's UI InputField (UnityEngine.UI): keeps the typed text; null reads back as "".
namespace UnityEngine.UI
{
    public partial class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
