// Stand-in for the engine's Animator and its state types (UnityEngine): keeps parameters, triggers and the last played state; no animation runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    [Serializable]
    public partial class AnimatorControllerParameter
    {
        public string name = "";
        public AnimatorControllerParameterType type = AnimatorControllerParameterType.Bool;
    }

    public partial struct AnimatorStateInfo
    {
        internal string mName;

        // The stand-in has no clips: every state lasts one second.
        public float length => 1f;

        public float normalizedTime { get; internal set; }
    }

    // Triggers stay set until ResetTrigger, as nothing consumes them without a state machine.
    // Play(state) runs OnStateExit/OnStateEnter of the behaviours the host part gives.
    public partial class Animator : Behaviour
    {
        [SerializeField] AnimatorControllerParameter[] m_Parameters = new AnimatorControllerParameter[0];
        [SerializeField] StateMachineBehaviour[] m_Behaviours = new StateMachineBehaviour[0];

        [NonSerialized] Dictionary<string, bool> mBools;     // bools and triggers
        [NonSerialized] Dictionary<string, float> mFloats;
        [NonSerialized] string mState;
        [NonSerialized] float mStateStartedAt, mStateStartNormalized;

        // The controller's parameters: given by the host part, as the controller asset would.
        public AnimatorControllerParameter[] parameters
        {
            get => m_Parameters.ToArray();
            set => m_Parameters = value?.ToArray() ?? new AnimatorControllerParameter[0];
        }

        // The state machine behaviours on the controller's states: given by the host part.
        public StateMachineBehaviour[] behaviours
        {
            get => m_Behaviours.ToArray();
            set => m_Behaviours = value?.ToArray() ?? new StateMachineBehaviour[0];
        }

        Dictionary<string, bool> Bools => mBools ??= new Dictionary<string, bool>();
        Dictionary<string, float> Floats => mFloats ??= new Dictionary<string, float>();

        public void SetTrigger(string name) => Bools[name] = true;
        public void ResetTrigger(string name) => Bools[name] = false;

        public void SetBool(string name, bool value) => Bools[name] = value;

        public void SetFloat(string name, float value) => Floats[name] = value;


        // Back to the controller's defaults: parameter values and triggers cleared, no state played.
        public void Rebind()
        {
            mBools = null;
            mFloats = null;
            mState = null;
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            int layerIndex = Math.Max(0, layer);
            if (mState != null)
            {
                foreach (StateMachineBehaviour b in m_Behaviours) b?.OnStateExit(this, GetCurrentAnimatorStateInfo(layerIndex), layerIndex);
            }
            mState = stateName;
            mStateStartedAt = Time.time;
            mStateStartNormalized = float.IsNaN(normalizedTime) || normalizedTime == float.NegativeInfinity ? 0f : normalizedTime;
            foreach (StateMachineBehaviour b in m_Behaviours) b?.OnStateEnter(this, GetCurrentAnimatorStateInfo(layerIndex), layerIndex);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            mName = mState,
            normalizedTime = mState == null ? 0f : mStateStartNormalized + (Time.time - mStateStartedAt),
        };
    }

    public partial class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
