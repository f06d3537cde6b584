/*
 * Playable behaviour that holds only the virtual camera for a shot.
 */
using Cinemachine.Utility;
using UnityEngine;
using UnityEngine.Playables;

namespace Cinemachine.Timeline
{
    internal sealed class CinemachineShotPlayable : PlayableBehaviour
    {
        public CinemachineVirtualCameraBase VirtualCamera;
    }
}
