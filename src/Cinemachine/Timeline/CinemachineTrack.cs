/*
 * Timeline track that is bound to a CinemachineBrain and holds CinemachineShot clips. When it
 * builds its mixer, it also renames each clip after the virtual camera that clip resolves to.
 */
using Cinemachine.Utility;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    [TrackColor(0.53f, 0, 0.08f)]
    [TrackClipType(typeof(CinemachineShot))]
    [TrackMediaType((TimelineAsset.MediaType.Script | TimelineAsset.MediaType.Animation)) ]
    [TrackBindingType( typeof(CinemachineBrain) )]
    [System.Serializable]
    public class CinemachineTrack : TrackAsset
    {
        /// <summary>Overrides base class</summary>
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            foreach (var clip in GetClips())
            {
                // The direct cast throws if a clip's asset is not a CinemachineShot.
                var shot = (CinemachineShot)clip.asset;
                var vcam = shot.VirtualCamera.Resolve(graph.GetResolver()) as CinemachineVirtualCameraBase;
                // A clip whose reference does not resolve to a virtual camera keeps its current
                // display name.
                if (vcam != null)
                    clip.displayName = vcam.Name;
            }
            
            // The mixer is created with zero inputs and then resized to the inputCount that
            // Timeline supplies.
            var mixer = ScriptPlayable<CinemachineMixer>.Create(graph, 0);
            mixer.SetInputCount(inputCount);
            return mixer;
        }
    }
}
