// A plain stand-in for the Unity engine's player loop, the stand-in's own: the start registers the
// build list and a scene loader, then drives frames of 1/60 s and feeds input through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> levels = new List<string>();
        public static Action<string> loader;
        public static Action<string> Log = Console.WriteLine;
        // The GUI buttons drawn in the last frame: style name and rect.
        public static readonly List<KeyValuePair<string, Rect>> buttons = new List<KeyValuePair<string, Rect>>();
        public static bool quit;
        public static double time;
        internal static string pendingLevel;
        internal static bool click;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<GameObject, double>> destroyAt = new List<KeyValuePair<GameObject, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Vector2? held;

        // Replaces the scene with the one the loader builds; its behaviours wake at once.
        public static void Load(string name)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            destroyAt.Clear();
            pendingLevel = null;
            Application.loadedLevel = levels.IndexOf(name);
            Application.loadedLevelName = name;
            Log("loaded scene " + name);
            loader(name);
            Awake(0);
        }

        internal static void Awake(int first)
        {
            for (int i = first; i < objects.Count; i++)
                if (objects[i].active)
                    foreach (MonoBehaviour b in Behaviours(objects[i])) Call(b, "Awake", null);
        }

        static List<MonoBehaviour> Behaviours(GameObject o)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in o.components)
                if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void Each(string method)
        {
            foreach (GameObject o in objects.ToArray())
                foreach (MonoBehaviour b in Behaviours(o))
                    if (o.active && !o.destroyed && b.enabled) Call(b, method, null);
        }

        /// <summary>
        /// Each frame runs one FixedUpdate pass and one OnGUI pass; Unity runs FixedUpdate on its
        /// own fixed time step, zero or more times a frame, and calls OnGUI several times a frame,
        /// once per GUI event.
        /// </summary>
        public static void Frame()
        {
            time += FrameTime;
            foreach (GameObject o in objects.ToArray())
                foreach (MonoBehaviour b in Behaviours(o))
                    if (o.active && !o.destroyed && b.enabled && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start", null);
                    }
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.wakeAt <= time + 1e-6 && coroutines.Contains(c)) Step(c);
            buttons.Clear();
            click = Input.mouseDown;
            Each("OnGUI");
            foreach (KeyValuePair<GameObject, double> d in destroyAt.ToArray())
                if (d.Value <= time + 1e-6) { Destroy(d.Key, 0); destroyAt.Remove(d); }
            objects.RemoveAll(o => o.destroyed);
            Input.touches.Clear();
            if (held.HasValue) Input.touches.Add(new Touch { position = held.Value, phase = TouchPhase.Stationary });
            Input.mouseDown = false;
            Input.keys.Clear();
            if (pendingLevel != null) Load(pendingLevel);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++) Frame();
        }

        // A finger taps at (x, y), pixels from the bottom-left: touch Began and mouse button 0 down.
        public static void Tap(float x, float y)
        {
            Press(x, y);
            Frame();
        }

        // A finger goes down and stays (Stationary) until Release.
        public static void Hold(float x, float y)
        {
            Press(x, y);
            held = new Vector2(x, y);
            Frame();
        }

        public static void Release()
        {
            if (!held.HasValue) return;
            Input.touches.Clear();
            Input.touches.Add(new Touch { position = held.Value, phase = TouchPhase.Ended });
            held = null;
            Frame();
        }

        public static void Key(string name)
        {
            Input.keys.Add(name.ToLowerInvariant());
            Frame();
        }

        static void Press(float x, float y)
        {
            Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
            Input.mouseDown = true;
            Input.mouse = new Vector3(x, y, 0);
        }

        internal static void Destroy(GameObject o, float delay)
        {
            if (delay > 0) { destroyAt.Add(new KeyValuePair<GameObject, double>(o, time + delay)); return; }
            o.destroyed = true;
            foreach (Transform child in o.transform.children) Destroy(child.gameObject, 0);
        }

        // The first step runs at once, as in the engine.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => c.owner == owner);
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            // A coroutine ends here only when its object is destroyed or the routine finishes;
            // Unity also stops it when the object is deactivated, which this check ignores.
            try { more = !c.owner.gameObject.destroyed && c.routine.MoveNext(); }
            catch (Exception e) { Log("error: " + e); }
            if (!more) { coroutines.Remove(c); return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.wakeAt = time + (wait == null ? FrameTime / 2 : wait.seconds);
        }

        // Calls the named method if the behaviour has one (private ones too), with the value where it
        // takes one parameter; an IEnumerator result runs as a coroutine.
        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo method = Find(b.GetType(), name);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { Log("error: " + e.InnerException); }
            return true;
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[key] = found;
        }
    }
}
