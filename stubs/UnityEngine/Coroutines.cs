// Stand-in for Unity's coroutine types (engine not available here). EngineHost resumes a coroutine
// after Update each frame; it waits on null (next frame), WaitForSeconds (game time), WaitForFixedUpdate,
// WaitForEndOfFrame, another Coroutine, or any IEnumerator (run nested; CustomYieldInstruction is one).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Routine }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal double until;
        internal Coroutine waitFor;
        internal int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        /// <summary>Runs the routine (and the ones it nests) up to its next wait.</summary>
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            wait = Wait.Frame;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine other: if (other.done) continue; waitFor = other; wait = Wait.Routine; return;
                    case WaitForSeconds w: until = Time.timeD + w.seconds; wait = Wait.Seconds; return;
                    case WaitForFixedUpdate _: wait = Wait.Fixed; return;
                    case WaitForEndOfFrame _: wait = Wait.EndOfFrame; return;
                    default: return;
                }
            }
        }

        /// <summary>Whether the wait is over in this phase of the frame (Frame: after Update).</summary>
        internal bool Ready(Wait phase)
        {
            switch (wait)
            {
                case Wait.Fixed: case Wait.EndOfFrame: return phase == wait;
                case Wait.Seconds: return phase == Wait.Frame && steppedFrame != Time.frameCount && Time.timeD + 1e-5 >= until;
                case Wait.Routine: return waitFor.done;
                default: return phase == Wait.Frame && steppedFrame != Time.frameCount;
            }
        }
    }
}
