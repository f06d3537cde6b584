// Stand-in for the engine's Timeline package (UnityEngine.Timeline): a track holds its clips and
// makes its mixer; the track attributes are markers.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        [Flags]
        public enum MediaType { Animation = 1, Audio = 2, Texture = 4, Video = 8, Script = 16, Hybrid = 32, Group = 64 }
    }

    [Serializable]
    public class TimelineClip
    {
        public Object asset;
        public string displayName;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField] List<TimelineClip> m_Clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => m_Clips;

        /// <summary>
        /// The graph and the object are ignored in this stub, and the mixer is a bare Playable
        /// carrying only the input count; Timeline's default instead creates the mixer playable
        /// inside the given graph.
        /// </summary>
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return new Playable { mInputCount = inputCount };
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackMediaType : Attribute
    {
        public TrackMediaType(TimelineAsset.MediaType mt) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type) { }
    }
}
