// Stand-in for the Unity engine's MonoBehaviour: base of the game's scripts (lifecycle messages, coroutines, Invoke by name).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // OnEnable was sent and no OnDisable since: a script made active again inside its parent's activation is not enabled twice.
        internal bool enableSent;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator e = PlayerLoop.Invoke(this, methodName, value, value != null) as IEnumerator;
            if (e == null) { Debug.LogError("StartCoroutine: no coroutine named " + methodName); return null; }
            return PlayerLoop.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { PlayerLoop.StopRoutines(this, methodName); }
        public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, null); }

        // ---- invoke ----
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddTimer(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelTimers(this, methodName); }
    }
}
