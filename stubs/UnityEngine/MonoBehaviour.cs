// Stand-in for UnityEngine.Behaviour, MonoBehaviour and the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && !(gameObject is null)) Engine.Refresh(mb);
            }
        }
        public bool isActiveAndEnabled => on && !(gameObject is null) && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NoCopy] internal bool awoken, started, live;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.name == methodName);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);
        public void StopCoroutine(string methodName) => Engine.Stop(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => Engine.Stop(c => ReferenceEquals(c.owner, this) && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.Stop(c => c == routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Engine.Ready treats these like any other yielded value, so the coroutine resumes on a later
    /// pass of Engine.Frame's coroutine loop. Unity resumes them at the end of the frame or after a
    /// fixed physics step.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
