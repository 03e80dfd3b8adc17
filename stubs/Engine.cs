// Stand-in for the Unity engine's player loop: MonoBehaviour (messages, Invoke, coroutines by name),
// Animator (states, bool parameters and the clip events Unity keeps in the .anim files) and Engine,
// through which the example runs the frames, passes the player's finger and back key in and shows
// the text "screen".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool b_awake, b_started;

        /// <summary>
        /// This writes to the test screen, unlike Unity, which sends print to the log.
        /// </summary>
        public static void print(object message) => Engine.Show("print: " + message);

        public void Invoke(string methodName, float time) => Engine.ml_invokes.Add((this, methodName, Engine.time + time));

        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public void StartCoroutine(string methodName, object value)
        {
            // A name with no such method fails here with a null reference, unlike Unity, which
            // logs an error and starts nothing.
            var method = GetType().GetMethod(methodName, Engine.methods);
            // as in Unity: a value for a coroutine that takes none starts nothing, with an error
            if (value != null && method.GetParameters().Length == 0)
            {
                Engine.Show("error: " + methodName + " takes no value");
                return;
            }
            var routine = new Engine.Routine
            {
                owner = this,
                name = methodName,
                it = (IEnumerator)method.Invoke(this, Engine.methods, null, method.GetParameters().Length == 0 ? null : new[] { value }, null)
            };
            Engine.ml_routines.Add(routine);
            Engine.Step(routine);
        }

        public void StopCoroutine(string methodName) => Engine.ml_routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, List<(float time, string method)>> md_events = new Dictionary<string, List<(float, string)>>();
        private readonly Dictionary<string, bool> md_bools = new Dictionary<string, bool>();
        internal readonly List<(double at, string key, string method)> ml_pending = new List<(double, string, string)>();

        // the state last played, for the player's look
        public string state { get; private set; }

        // a clip event of the scene: on `key` (a state, or a bool parameter turned true) call `method` after `time`
        public void AddEvent(string key, float time, string method)
        {
            if (!md_events.ContainsKey(key))
                md_events[key] = new List<(float, string)>();
            md_events[key].Add((time, method));
        }

        // a disabled animator plays nothing
        public void Play(string stateName)
        {
            if (!enabled || ml_pending.Exists(e => e.key == stateName))
                return;
            ml_pending.RemoveAll(e => !md_bools.ContainsKey(e.key));
            state = stateName;
            Engine.Show(name + ": plays \"" + stateName + "\"");
            Arm(stateName);
        }

        public void SetBool(string name, bool value)
        {
            if (md_bools.GetValueOrDefault(name) == value)
                return;
            md_bools[name] = value;
            Engine.Show(this.name + ": " + name + (value ? " on" : " off"));
            if (value)
                Arm(name);
        }

        private void Arm(string key)
        {
            foreach (var e in md_events.GetValueOrDefault(key, new List<(float time, string method)>()))
                ml_pending.Add((Engine.time + e.time, key, e.method));
        }
    }

    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator it;
            public double at;
            public int frame;
        }

        internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
        internal static readonly List<(MonoBehaviour owner, string method, double at)> ml_invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Routine> ml_routines = new List<Routine>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Each frame adds this fixed 0.02 s to game time, unlike Unity, where deltaTime varies
        /// from frame to frame. The timings the tests check rely on it.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static double time;
        public static int frame;
        public static bool quit;
        public static TextWriter screen = Console.Out;

        // one line of the screen, after the scene has loaded
        public static void Show(string line)
        {
            if (frame > 0)
                screen.WriteLine(FormattableString.Invariant($"{time,7:0.00}  {line}"));
        }

        // a new, empty scene
        public static void Reset()
        {
            objects.Clear();
            ml_invokes.Clear();
            ml_routines.Clear();
            time = 0;
            frame = 0;
            quit = false;
            Input.b_held = Input.b_down = Input.b_escape = false;
            AudioListener.Reset();
        }

        // one frame, with the finger on the screen at Input.mousePosition or not and the back key down or not
        public static void Frame(bool finger = false, bool escape = false)
        {
            Input.b_down = finger && !Input.b_held;
            Input.b_held = finger;
            Input.b_escape = escape;
            frame++;
            time += deltaTime;
            var live = Scripts().ToList();
            foreach (var b in live.Where(b => !b.b_awake))
            {
                b.b_awake = true;
                Call(b, "Awake");
            }
            foreach (var b in live.Where(b => b.enabled && !b.b_started))
            {
                b.b_started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            if (Input.b_down && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit, 500))
                foreach (var b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(b, "OnMouseDown");
            foreach (var i in ml_invokes.Where(i => Due(i.at)).ToList())
            {
                ml_invokes.Remove(i);
                Call(i.owner, i.method);
            }
            foreach (var a in objects.Select(o => o.GetComponent<Animator>()).Where(a => a).ToList())
                FireEvents(a);
            ml_routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            foreach (var r in ml_routines.Where(r => frame >= r.frame && Due(r.at)).ToList())
                if (ml_routines.Contains(r))
                    Step(r);
        }

        // what falls at that game time is due in the frame that reaches it
        private static bool Due(double at) => time >= at - 1e-6;

        private static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        private static void FireEvents(Animator a)
        {
            if (!a.gameObject.activeInHierarchy)
                a.ml_pending.Clear();
            foreach (var e in a.ml_pending.Where(e => Due(e.at)).ToList())
            {
                a.ml_pending.Remove(e);
                foreach (var b in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(b, e.method);
            }
        }

        private static void Call(MonoBehaviour b, string method) => b.GetType().GetMethod(method, methods, Type.EmptyTypes)?.Invoke(b, methods, null, null, null);

        // runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game time
        internal static void Step(Routine r)
        {
            if (!r.it.MoveNext() || !ml_routines.Contains(r))
            {
                ml_routines.Remove(r);
                return;
            }
            r.frame = frame + 1;
            r.at = r.it.Current is WaitForSeconds w ? time + w.seconds : 0;
        }
    }
}
