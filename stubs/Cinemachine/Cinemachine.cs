// Stand-in for the Cinemachine camera package (Cinemachine): virtual cameras keep their targets; the
// state-driven camera makes live the child camera whose state its animator's bools select (the
// camera rig the engine renders is not rebuilt); the brain and the timeline shot and mixer are the
// types the timeline track names.
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public string Name => name;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        [SerializeField] Transform m_Follow;
        [SerializeField] Transform m_LookAt;

        public Transform Follow { get => m_Follow; set => m_Follow = value; }
        public Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
    }

    // The animator's controller turns its bools into states; here each instruction names the bool
    // whose state shows its camera. With no bool set, the first instruction's camera is live (the
    // controller's default state).
    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase
    {
        [Serializable]
        public class Instruction
        {
            public string m_State;
            public CinemachineVirtualCameraBase m_VirtualCamera;
        }

        public Animator m_AnimatedTarget;
        public Instruction[] m_Instructions = new Instruction[0];

        public CinemachineVirtualCameraBase LiveChild
        {
            get
            {
                if (m_AnimatedTarget == null || m_Instructions.Length == 0) return null;
                foreach (Instruction instruction in m_Instructions)
                {
                    if (m_AnimatedTarget.GetBool(instruction.m_State)) return instruction.m_VirtualCamera;
                }
                return m_Instructions[0].m_VirtualCamera;
            }
        }
    }

    public class CinemachineBrain : MonoBehaviour { }

    public class CinemachineShot : PlayableAsset
    {
        public ExposedReference<CinemachineVirtualCameraBase> VirtualCamera;
    }

    public class CinemachineMixer : PlayableBehaviour { }
}
