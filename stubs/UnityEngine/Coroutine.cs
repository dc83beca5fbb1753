// Stand-in for the Unity engine's yield instructions: Coroutine, WaitForSeconds, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal bool done;
        internal override bool KeepWaiting { get { return !done; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float until;
        /// <summary>
        /// The end time is fixed here at construction, so a reused instance does not wait again;
        /// Unity counts the seconds from each yield.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
        internal override bool KeepWaiting { get { return Time.time < until; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool doneValue;
        public float progress { get { return doneValue ? 1f : 0f; } }
        internal override bool KeepWaiting { get { return !doneValue; } }
    }
}
