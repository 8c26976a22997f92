// Stand-in for the Unity engine (headless): Behaviour and MonoBehaviour, their messages sent by reflection, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabled_flag = true;

        public bool enabled
        {
            get { return enabled_flag; }
            set { if (enabled_flag != value) { enabled_flag = value; Refresh(); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        bool awoken, on;
        internal bool started;

        internal bool isOn { get { return on && !destroyed; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Coroutine.running.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Coroutine.running)
                if (co.owner == (object)this && co.routine == routine) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Coroutine.running)
                if (co.owner == (object)this) co.done = true;
        }

        // Calls the named message (private ones too, and those of base classes) if the script has it;
        // a message that returns IEnumerator runs as a coroutine. Exceptions are logged, as the engine does.
        internal void Send(string message)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal override void Refresh()
        {
            if (!awoken && gameObject.activeInHierarchy && !destroyed)
            {
                awoken = true;
                Send("Awake");
            }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
            bool want = awoken && enabled && gameObject.activeInHierarchy && !destroyed;
            if (want == on) return;
            on = want;
            Send(want ? "OnEnable" : "OnDisable");
        }

        internal override void Kill()
        {
            if (destroyed) return;
            if (on)
            {
                on = false;
                Send("OnDisable");
            }
            if (awoken) Send("OnDestroy");
            StopAllCoroutines();
            destroyed = true;
        }
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static int frame;

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        object wait;
        float resume_at;
        int advanced_in;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Whether the coroutine resumes now: end_of_frame picks the pass after rendering.
        internal bool Ready(bool end_of_frame)
        {
            if (done) return false;
            if (wait is WaitForEndOfFrame) return end_of_frame;
            if (end_of_frame || advanced_in == frame) return false;
            if (wait is WaitForSeconds) return Time.time >= resume_at;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Advance()
        {
            advanced_in = frame;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                done = true;
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds w) resume_at = Time.time + w.seconds;
            else if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
        }

        internal static void Run(bool end_of_frame)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.Ready(end_of_frame)) co.Advance();
            running.RemoveAll(co => co.done);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
}
