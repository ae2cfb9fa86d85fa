// Stand-in for Unity's coroutine types (engine not available here). EngineHost resumes a coroutine
// after Update each frame; it waits on null (next frame), WaitForSeconds (game time), another
// Coroutine (going on in the same pass once that one is done), or any IEnumerator (run nested;
// CustomYieldInstruction is one).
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

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Routine }

        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal double until;
        internal Coroutine waitFor;
        internal int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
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
                    default: return;
                }
            }
        }

        /// <summary>Whether the wait is over (asked after Update).</summary>
        internal bool Ready()
        {
            switch (wait)
            {
                case Wait.Seconds: return steppedFrame != Time.frameCount && Time.timeD + 1e-5 >= until;
                case Wait.Routine: return waitFor.done;
                default: return steppedFrame != Time.frameCount;
            }
        }
    }
}
