// Stand-in for the engine's UI Dropdown (UnityEngine.UI): its options and the selected index.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public partial class Dropdown : Selectable
    {
        [System.Serializable]
        public partial class OptionData
        {
            public string text;

            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();

        [SerializeField] int m_Value;

        // Kept within the options, as the engine does; unchanged while there are none.
        public int value { get => m_Value; set { if (options.Count > 0) m_Value = Mathf.Clamp(value, 0, options.Count - 1); } }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options) this.options.Add(new OptionData(option));
        }
    }
}
