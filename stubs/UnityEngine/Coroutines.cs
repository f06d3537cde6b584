// Stand-in for the engine's coroutines and yield instructions (UnityEngine): a coroutine runs to
// its first yield at once, then resumes after Update (null, WaitForSeconds, nested routines,
// async operations, custom instructions) or at the end of the frame (WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => keepWaiting;
        void IEnumerator.Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Finished;
        internal Func<bool> Waiting;      // true while the current yield still holds the routine
        internal bool AtEndOfFrame;
        internal int ReadyFrame;          // the first frame in which it may resume

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            MethodName = methodName;
            Stack.Push(routine);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> sRunning = new List<Coroutine>();

        internal static void Reset() => sRunning.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            sRunning.Add(co);
            Step(co);
            return co;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time) =>
            Start(owner, Delayed(owner, methodName, time), null);

        static IEnumerator Delayed(MonoBehaviour owner, string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Messages.Call(owner, methodName, null);
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in sRunning.Where(c => c.Owner == owner && which(c)).ToArray()) Finish(co);
        }

        internal static void StopAllOn(MonoBehaviour owner) => Stop(owner, c => true);

        internal static void StopAllOn(GameObject go)
        {
            foreach (Coroutine co in sRunning.Where(c => c.Owner.gameObject == go).ToArray()) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.Finished = true;
            co.Stack.Clear();
            sRunning.Remove(co);
        }

        // Resumes the routines whose wait is over: after Update, or at the end of the frame.
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in sRunning.ToArray())
            {
                if (co.Finished || co.AtEndOfFrame != endOfFrame || co.ReadyFrame > Time.frameCount) continue;
                if (co.Waiting != null && co.Waiting()) continue;
                Step(co);
            }
        }

        // Runs the routine until its next yield, and decides what it waits for.
        static void Step(Coroutine co)
        {
            co.Waiting = null;
            co.AtEndOfFrame = false;
            while (!co.Finished && co.Stack.Count > 0)
            {
                IEnumerator top = co.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                // The routine may have stopped itself (its object was deactivated or destroyed).
                if (co.Finished) return;
                if (!more)
                {
                    co.Stack.Pop();
                    continue;
                }
                object current = top.Current;
                co.ReadyFrame = Time.frameCount + 1;
                switch (current)
                {
                    case IEnumerator nested when !(nested is CustomYieldInstruction):
                        co.Stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        float until = Time.time + wait.Seconds;
                        co.Waiting = () => Time.time < until;
                        return;
                    case WaitForEndOfFrame _:
                        co.AtEndOfFrame = true;
                        co.ReadyFrame = Time.frameCount;
                        return;
                    case Coroutine other:
                        co.Waiting = () => !other.Finished;
                        return;
                    case AsyncOperation op:
                        co.Waiting = () => !op.isDone;
                        return;
                    case CustomYieldInstruction custom:
                        co.Waiting = () => custom.keepWaiting;
                        return;
                    default:
                        return;
                }
            }
            Finish(co);
        }
    }
}
