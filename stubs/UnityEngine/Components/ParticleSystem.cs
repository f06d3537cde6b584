// Stand-in for the engine's ParticleSystem (UnityEngine): the module settings the game sets; no particles are simulated.
using System;

namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        [SerializeField] bool m_EmissionEnabled = true;
        [SerializeField] MinMaxCurve m_RateOverDistance = new MinMaxCurve(0f);

        // Modules are views on the system: setting a property on a copy changes the system.
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public partial struct MainModule
        {
            readonly ParticleSystem mSystem;
            internal MainModule(ParticleSystem system) { mSystem = system; }

            public MinMaxGradient startColor { get => mSystem.m_StartColor; set => mSystem.m_StartColor = value; }
        }

        public partial struct EmissionModule
        {
            readonly ParticleSystem mSystem;
            internal EmissionModule(ParticleSystem system) { mSystem = system; }

            public bool enabled { get => mSystem.m_EmissionEnabled; set => mSystem.m_EmissionEnabled = value; }
            public MinMaxCurve rateOverDistance { get => mSystem.m_RateOverDistance; set => mSystem.m_RateOverDistance = value; }
        }

        [Serializable]
        public partial struct MinMaxCurve
        {
            /// <summary>
            /// Only the constant is kept in this stub; Unity's MinMaxCurve also has curve and
            /// random modes, as its MinMaxGradient has gradients beyond one color.
            /// </summary>
            [SerializeField] float m_Constant;
            public MinMaxCurve(float constant) { m_Constant = constant; }
            public float constant { get => m_Constant; set => m_Constant = value; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        [Serializable]
        public partial struct MinMaxGradient
        {
            [SerializeField] Color m_Color;
            public MinMaxGradient(Color color) { m_Color = color; }
            public Color color { get => m_Color; set => m_Color = value; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
