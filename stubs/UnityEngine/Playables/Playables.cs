// Stand-in for the engine's Playables API (UnityEngine.Playables, UnityEngine): a graph that hands
// out its exposed-reference resolver, script playables holding their behaviour and input count, and
// exposed references that resolve through the resolver or fall back to their default value.
using System;

namespace UnityEngine
{
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null && !string.IsNullOrEmpty(exposedName))
            {
                Object value = resolver.GetReferenceValue(exposedName, out bool idValid);
                if (idValid) return value as T;
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
        IExposedPropertyTable mResolver;

        public IExposedPropertyTable GetResolver() => mResolver;
    }

    public class PlayableBehaviour { }

    public abstract class PlayableAsset : ScriptableObject { }

    public struct Playable
    {
        internal PlayableBehaviour mBehaviour;
        internal int mInputCount;
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable mPlayable;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T> { mPlayable = new Playable { mBehaviour = new T(), mInputCount = inputCount } };
        }

        public void SetInputCount(int value) => mPlayable.mInputCount = value;

        public static implicit operator Playable(ScriptPlayable<T> playable) => playable.mPlayable;
    }
}
