// Stand-in for the engine's UI Slider (UnityEngine.UI): value kept within minValue..maxValue,
// onValueChanged raised when it changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public partial class Slider : Selectable
    {
        [System.Serializable]
        public partial class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public float minValue { get => m_MinValue; set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }

        public float maxValue { get => m_MaxValue; set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }

        public virtual float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            // No rounding happens here, unlike the engine's Slider, which rounds the clamped value
            // when wholeNumbers is set.
            float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == clamped) return;
            m_Value = clamped;
            onValueChanged.Invoke(clamped);
        }
    }
}
