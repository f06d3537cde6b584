// Stand-in for the engine's UI ToggleGroup (UnityEngine.UI): of the toggles whose `group` is this
// one, turning one on turns the others off (without their events when it was set without them);
// with allowSwitchOff false a click on the toggle that is on leaves it on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;

        readonly List<Toggle> mToggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle)
        {
            if (mToggles.Contains(toggle)) return;
            mToggles.Add(toggle);
            toggle.onValueChanged.AddListener(isOn =>
            {
                if (!isOn) return;
                foreach (Toggle other in mToggles.ToArray())
                {
                    if (other != toggle) other.isOn = false;
                }
            });
        }

        internal void TurnOthersOffWithoutNotify(Toggle toggle)
        {
            foreach (Toggle other in mToggles)
            {
                if (other != toggle) other.SetIsOnWithoutNotify(false);
            }
        }
    }

    public partial class Toggle
    {
        ToggleGroup m_Group;

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group = value;
                if (value != null) value.RegisterToggle(this);
            }
        }
    }
}
