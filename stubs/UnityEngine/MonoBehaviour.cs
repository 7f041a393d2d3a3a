// Stands in for the Unity engine: MonoBehaviour, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal int bornFrame;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = UnityHost.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)UnityHost.Invoke(m, this, null);
            return UnityHost.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { UnityHost.coroutines.ForEach(c => { if (c.owner == this && c.name == methodName) c.done = true; }); }
        public void StopAllCoroutines() { UnityHost.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        /// <summary>
        /// This stub accepts any repeat rate, including the -1 that Invoke passes, while Unity's
        /// InvokeRepeating throws for a rate of zero or less.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            UnityHost.invokes.Add(new UnityHost.Invocation { owner = this, method = methodName, due = UnityHost.now + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) { UnityHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int stepFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
