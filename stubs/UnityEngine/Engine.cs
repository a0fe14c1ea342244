// Stand-in for the Unity engine's player loop (a host program that is not rebuilt here). A host (the
// start, a test) builds a scene, then calls Step to run frames: Start before a script's first
// Update, FixedUpdate, Update, Invoke/InvokeRepeating, coroutines, OnGUI, then the end-of-frame
// destroys and level loads. Clicks, typed text and keys the host queues reach the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static int frame;
        internal static int? levelToLoad;
        /// <summary>The levels asked for by name, numbered from FirstNamedLevel on in the order first asked for.</summary>
        internal static readonly List<string> levelNames = new List<string>();
        internal const int FirstNamedLevel = 100;

        /// <summary>The name of a level asked for by name, or null.</summary>
        internal static string LevelName(int index) { return levelNames.ElementAtOrDefault(index - FirstNamedLevel); }

        internal static readonly List<string> clicks = new List<string>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static readonly List<KeyCode> held = new List<KeyCode>();
        internal static Vector3 mouseMove;
        internal static float mouseScroll;
        internal static List<string> drawing = new List<string>();
        internal static int fieldIndex;

        /// <summary>The text of every control the last frame's OnGUI drew, in order.</summary>
        public static List<string> Screen { get; private set; }

        /// <summary>The level last asked for with Application.LoadLevel, by index or name.</summary>
        public static string LevelRequested { get; set; }

        /// <summary>The page last opened with Application.OpenURL.</summary>
        public static string OpenedURL { get; set; }

        static Engine() { Screen = new List<string>(); }

        /// <summary>Clicks the button or toggle whose text, tooltip or style name is given, in the next frame.</summary>
        public static void Click(string control) { clicks.Add(control); }

        /// <summary>Types into the n-th text or password field (from 0) in the next frame.</summary>
        public static void Type(int field, string text) { typed[field] = text; }

        /// <summary>Presses a key, or a mouse button from KeyCode.Mouse0 on, in the next frame.</summary>
        public static void Press(KeyCode key) { keys.Add(key); }

        /// <summary>Holds a key or mouse button down from the next frame until it is released.</summary>
        public static void Hold(KeyCode key) { held.Add(key); }

        public static void Release(KeyCode key) { held.Remove(key); }

        /// <summary>Moves the mouse to a screen position (pixels, y up from the bottom) and turns its
        /// wheel; the movement is the next frame's.</summary>
        public static void MoveMouse(Vector3 position, float scroll = 0)
        {
            mouseMove += position - Input.mousePosition;
            mouseScroll += scroll;
            Input.mousePosition = position;
        }

        /// <summary>Empties the scene and puts time, input and the GUI state back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene) { go.registered = false; go.destroyed = true; }
            scene.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            clicks.Clear(); typed.Clear(); keys.Clear(); held.Clear();
            mouseMove = Vector3.zero; mouseScroll = 0;
            Screen = new List<string>();
            frame = 0; levelToLoad = null; LevelRequested = null; levelNames.Clear();
            Time.time = 0; Time.levelStart = 0; Time.deltaTime = Time.fixedDeltaTime;
            Application.loadedLevel = 0; Application.loadedLevelName = string.Empty; OpenedURL = null;
            GUI.skin = new GUISkin(); GUI.enabled = true; GUI.tooltip = string.Empty; GUI.depth = 0;
            GUI.color = GUI.contentColor = new Color(1, 1, 1, 1);
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Runs frames of Time.fixedDeltaTime until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 0.0001f;
            while (Time.time < end) Step();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>The awake, enabled scripts on active objects, as the frame starts a pass.</summary>
        static List<MonoBehaviour> Live()
        {
            return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
        }

        /// <summary>A script runs while it is awake, enabled and on an active object.</summary>
        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Frame()
        {
            frame++;
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (MonoBehaviour b in Live()) if (Runs(b)) Call(b, "FixedUpdate", null);
            foreach (MonoBehaviour b in Live()) if (Runs(b) && b.started) Call(b, "Update", null);

            foreach (Pending p in invokes.Where(p => p.at <= Time.time + 0.00001f).ToList())
            {
                if (!invokes.Contains(p)) continue;
                if (p.rate >= 0) p.at += Math.Max(p.rate, Time.fixedDeltaTime); else invokes.Remove(p);
                if (!p.owner.destroyed && p.owner.gameObject.activeInHierarchy) Call(p.owner, p.method, null);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && frame >= c.resumeFrame && Time.time >= c.resumeAt - 0.00001f) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);

            drawing = new List<string>();
            foreach (MonoBehaviour b in Live())
            {
                fieldIndex = 0;
                GUI.tooltip = string.Empty;
                Call(b, "OnGUI", null);
            }
            Screen = drawing;
            clicks.Clear(); typed.Clear(); keys.Clear();
            mouseMove = Vector3.zero; mouseScroll = 0;

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (levelToLoad != null) LoadLevel();
        }

        static void LoadLevel()
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            coroutines.RemoveAll(c => c.owner.destroyed); invokes.RemoveAll(p => p.owner.destroyed);
            Application.loadedLevel = levelToLoad.Value;
            Application.loadedLevelName = LevelName(levelToLoad.Value) ?? string.Empty;
            levelToLoad = null;
            Time.levelStart = Time.time;
        }

        /// <summary>Ends the program as the engine does: every live script gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Live()) Call(b, "OnApplicationQuit", null);
        }

        internal static void Register(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all) { g.registered = true; scene.Add(g); }
            foreach (GameObject g in all)
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.enabled && !b.destroyed) Call(b, "OnEnable", null);
        }

        internal static void Activation(GameObject go, bool nowActive)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
            {
                if (!g.activeSelf) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable", null); }
                    else if (b.awoken && b.enabled)
                    {
                        Call(b, "OnDisable", null);
                        foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
                    }
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            if (go == null)
            {
                var c = (Component)o;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                var b = c as MonoBehaviour;
                if (b != null && b.awoken && c.gameObject.activeInHierarchy) Call(b, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
                if (b.awoken && go.activeInHierarchy) Call(b, "OnDestroy", null);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            scene.Remove(go);
            go.registered = false;
        }

        /// <summary>Calls a script's message by name, private ones included, as the engine does;
        /// an IEnumerator it returns runs as a coroutine.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg, bool runCoroutine = true)
        {
            MethodInfo m = null;
            for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return null;
            object result;
            try
            {
                result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception is logged and the frame goes on.
                Debug.LogException(e.InnerException);
                return null;
            }
            if (runCoroutine && result is IEnumerator) Start(b, (IEnumerator)result, null);
            return result;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, method = method };
            if (routine == null) return c;
            c.steps.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (c.steps.Count > 0 && !c.done)
            {
                IEnumerator top = c.steps.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    // As the engine does, a coroutine's exception is logged and ends that coroutine.
                    Debug.LogException(e);
                    break;
                }
                if (!more) { c.steps.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.steps.Push((IEnumerator)y); continue; }
                c.resumeFrame = frame + 1;
                c.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
                return;
            }
            c.done = true;
        }

        internal static bool TakeClick(params string[] names)
        {
            if (!GUI.enabled) return false;
            string hit = clicks.FirstOrDefault(k => names.Any(n => !string.IsNullOrEmpty(n) && n == k));
            if (hit == null) return false;
            clicks.Remove(hit);
            return true;
        }

        internal static string TakeText(string current)
        {
            string text;
            int index = fieldIndex++;
            return GUI.enabled && typed.TryGetValue(index, out text) ? text : current;
        }
    }
}
