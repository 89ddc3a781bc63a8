// Stand-in for the Unity engine: coroutines and the yield instructions the game uses. A coroutine
// runs nested IEnumerators in place and waits on WaitUntil, WaitForSeconds and other coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private object _waitingFor;

        internal Coroutine(IEnumerator routine)
        {
            _routines.Push(routine);
            StartedFrame = EngineHost.FrameCount;
        }

        internal int StartedFrame { get; }

        internal bool IsDone => _routines.Count == 0;

        /// <summary>
        /// Runs until the next yield that waits; false once the routine has ended.
        /// </summary>
        internal bool Step(bool newFrame)
        {
            if (newFrame && !WaitIsOver())
            {
                return true;
            }
            _waitingFor = null;
            while (_routines.Count > 0)
            {
                var routine = _routines.Peek();
                if (!routine.MoveNext())
                {
                    _routines.Pop();
                    continue;
                }
                if (routine.Current is IEnumerator nested)
                {
                    _routines.Push(nested);
                    continue;
                }
                _waitingFor = routine.Current;
                return true;
            }
            return false;
        }

        private bool WaitIsOver()
        {
            switch (_waitingFor)
            {
                case WaitUntil waitUntil:
                    return waitUntil.Predicate();
                case WaitForSeconds waitForSeconds:
                    waitForSeconds.Seconds -= Time.deltaTime;
                    return waitForSeconds.Seconds <= 0;
                case Coroutine coroutine:
                    return coroutine.IsDone;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// In Unity, WaitUntil is a CustomYieldInstruction and so an IEnumerator. Here it is a plain
    /// class that Coroutine waits on by its type rather than running it as a nested routine.
    /// </summary>
    public sealed class WaitUntil
    {
        public WaitUntil(Func<bool> predicate)
        {
            Predicate = predicate;
        }

        internal Func<bool> Predicate { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        internal float Seconds { get; set; }
    }
}
