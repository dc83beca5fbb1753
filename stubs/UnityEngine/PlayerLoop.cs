// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle messages, coroutines, Invoke timers, destruction and scene loading, driven one frame per RunFrame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static Func<string, bool> BuildScene;
        public static Func<string, Type, Object> ResourceProvider;
        public static string DataPath = System.IO.Directory.GetCurrentDirectory();
        /// <summary>Where the last tap touched the screen (pixels from the lower left); the start's click sets it.</summary>
        public static Vector3 TapPosition;

        /// <summary>Puts one finger on each screen point (pixels from the lower left) at the next frame and lifts them once seconds have passed (0: after one frame).</summary>
        public static void Touch(Vector2[] points, float seconds) { Input.Touch(points, seconds); }

        /// <summary>Presses the key (the phone's back key is Escape) for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        class Timer { public MonoBehaviour target; public string method; public float time; public float repeat; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        static readonly List<string> pendingLevels = new List<string>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static int assetDepth;

        /// <summary>True once the game called Application.Quit; the start stops running frames.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Runs one frame: advances the clock by deltaTime, then Start, Update, coroutines, Invoke timers, LateUpdate, OnRenderObject, destruction and a requested scene load.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            List<MonoBehaviour> live = LiveBehaviours();
            // Scripts made during a Start are started in the same frame too, before any Update.
            for (bool starting = true; starting; )
            {
                starting = false;
                foreach (MonoBehaviour mb in live)
                {
                    if (mb.started || !Alive(mb) || Unloading(mb)) continue;
                    mb.started = starting = true;
                    IEnumerator e = Invoke(mb, "Start", null, false) as IEnumerator;
                    if (e != null) StartRoutine(mb, e, "Start");
                }
                if (starting) live = LiveBehaviours();
            }
            // No FixedUpdate, physics, animation or OnGUI step runs in this frame, unlike Unity,
            // whose frame includes them.
            foreach (MonoBehaviour mb in live) if (Runs(mb)) Call(mb, "Update");
            TickRoutines();
            TickTimers();
            foreach (MonoBehaviour mb in live) if (Runs(mb)) Call(mb, "LateUpdate");
            // The frame is drawn: OnRenderObject after the cameras have rendered.
            foreach (MonoBehaviour mb in live) if (Runs(mb)) Call(mb, "OnRenderObject");
            // Objects queued by Destroy go only here, after OnRenderObject; Unity destroys them
            // after the Update loop but before rendering.
            List<KeyValuePair<Object, float>> due = pendingDestroy.FindAll(kv => kv.Value <= Time.time);
            pendingDestroy.RemoveAll(kv => kv.Value <= Time.time);
            foreach (KeyValuePair<Object, float> kv in due) DestroyNow(kv.Key);
            if (pendingLevels.Count > 0)
            {
                string level = pendingLevels[pendingLevels.Count - 1];
                AsyncOperation[] ops = pendingLoads.ToArray();
                pendingLevels.Clear();
                pendingLoads.Clear();
                LoadNow(level);
                foreach (AsyncOperation op in ops) op.doneValue = true;
            }
        }

        /// <summary>Destroys every object and clears coroutines, timers and pending work (for tests).</summary>
        public static void Reset()
        {
            // What a script makes while it is torn down (in OnDisable or OnDestroy) goes too.
            List<GameObject> roots;
            while ((roots = objects.FindAll(g => g.transform.parent == null && !g.destroyed)).Count > 0)
                foreach (GameObject g in roots) DestroyNow(g);
            objects.Clear();
            routines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            pendingLevels.Clear();
            Resources.ClearCache();
            QuitRequested = false;
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (GameObject g in SceneObjects()) PlayerLoop.Send(g, "OnApplicationQuit", null);
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabledValue && mb.gameObject != null && mb.gameObject.activeInHierarchy; }

        /// <summary>
        /// Once a level is asked for, the scene that its load destroys runs no more Start or frame messages,
        /// coroutines or timers: the load comes first, as in Unity.
        /// </summary>
        static bool Unloading(MonoBehaviour mb) { return pendingLevels.Count > 0 && !mb.transform.root.gameObject.dontDestroyOnLoad; }

        /// <summary>A started, live script of a scene that stays gets the frame's messages.</summary>
        static bool Runs(MonoBehaviour mb) { return mb.started && Alive(mb) && !Unloading(mb); }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && Alive(mb)) r.Add(mb);
                }
            }
            return r;
        }

        // ---- scene registry ----
        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) { MarkAsset(go.transform); return; }
            if (!objects.Exists(o => ReferenceEquals(o, go))) objects.Add(go);
            foreach (Transform c in go.transform.children) Register(c.gameObject);
        }
        internal static void MarkAsset(Transform t)
        {
            t.gameObject.isAsset = true;
            objects.RemoveAll(o => ReferenceEquals(o, t.gameObject));
            foreach (Transform c in t.children) MarkAsset(c);
        }
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in objects) if (!g.destroyed) r.Add(g);
            return r;
        }
        internal static GameObject FindByPath(string path)
        {
            string p = path.TrimStart('/');
            int slash = p.IndexOf('/');
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (g.name == p && (!path.StartsWith("/") || g.transform.parent == null)) return g;
                }
                else if (g.transform.parent == null && g.name == p.Substring(0, slash))
                {
                    Transform t = g.transform.Find(p.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
        internal static Object[] FindObjects(Type type, bool includeInactive)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (Component c in g.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return ToTypedArray(r, type);
        }
        internal static Object[] ToTypedArray(List<Object> list, Type type)
        {
            Object[] a = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), list.Count);
            for (int i = 0; i < a.Length; i++) a[i] = list[i];
            return a;
        }
        internal static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type c in all)
                    if (c != null && (c.Name == name || c.FullName == name) && typeof(Component).IsAssignableFrom(c)) t = c;
                if (t != null) break;
            }
            types[name] = t;
            return t;
        }

        // ---- activation ----
        internal static List<GameObject> ActiveSet(Transform root)
        {
            List<GameObject> r = new List<GameObject>();
            CollectActive(root, r);
            return r;
        }
        static void CollectActive(Transform t, List<GameObject> r)
        {
            if (!t.gameObject.activeInHierarchy) return;
            r.Add(t.gameObject);
            foreach (Transform c in t.children) CollectActive(c, r);
        }
        internal static void Activate(Transform root) { ApplyActivation(root, new List<GameObject>()); }
        internal static void ApplyActivation(Transform t, List<GameObject> before)
        {
            GameObject g = t.gameObject;
            if (g.destroyed) return;
            bool was = before.Exists(o => ReferenceEquals(o, g)), now = g.activeInHierarchy;
            if (now && !was)
            {
                foreach (Component c in g.components.ToArray()) if (g.activeInHierarchy) Wake(c);
            }
            else if (was && !now)
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (mb.awoken && mb.enabledValue && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
                    StopRoutines(mb, null);
                }
            }
            foreach (Transform c in t.children.ToArray()) ApplyActivation(c, before);
        }
        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledValue && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enableSent) { mb.enableSent = true; Call(mb, "OnEnable"); }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, float time) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time)); }
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                List<GameObject> before = ActiveSet(g.transform);
                g.transform.AttachTo(null);
                DestroyTree(g.transform, before);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) { Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject."); return; }
            // A component that another needs through RequireComponent is still removed here; Unity
            // refuses and logs that another component depends on it.
            if (c != null)
            {
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                if (c.gameObject != null) c.gameObject.components.RemoveAll(o => ReferenceEquals(o, c));
                return;
            }
            obj.destroyed = true;
        }
        static void DestroyTree(Transform t, List<GameObject> before)
        {
            GameObject g = t.gameObject;
            bool wasActive = before.Exists(o => ReferenceEquals(o, g));
            foreach (Component c in g.components.ToArray()) DestroyComponent(c, wasActive);
            foreach (Transform ch in t.children.ToArray()) DestroyTree(ch, before);
            g.destroyed = true;
            objects.RemoveAll(o => ReferenceEquals(o, g));
        }
        static void DestroyComponent(Component c, bool wasActive)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (wasActive && mb.awoken && mb.enabledValue && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
                StopRoutines(mb, null);
                CancelTimers(mb, null);
            }
            c.destroyed = true;
        }

        // ---- scene loading ----
        internal static void RequestLevel(string name, AsyncOperation op)
        {
            pendingLevels.Add(name);
            if (op != null) pendingLoads.Add(op);
        }
        static void LoadNow(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.dontDestroyOnLoad) DestroyNow(g);
            Application.loadedLevelName = name;
            Time.LevelLoaded();
            // The old scene is already destroyed when the level cannot be built here; Unity
            // rejects a level missing from the build at request time and keeps the current scene.
            if (BuildScene == null || !BuildScene(name)) { Debug.LogError("Level '" + name + "' could not be loaded."); return; }
            foreach (GameObject g in SceneObjects()) if (g.activeInHierarchy) Send(g, "OnLevelWasLoaded", null);
        }

        // ---- messages by reflection ----
        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] r;
            if (methods.TryGetValue(key, out r)) return r;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
            r = list.ToArray();
            methods[key] = r;
            return r;
        }
        static MethodInfo Pick(MethodInfo[] ms, object arg, bool hasArg)
        {
            if (hasArg)
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) return m;
                }
            foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
            return ms.Length > 0 ? ms[0] : null;
        }
        internal static object Invoke(object target, string name, object arg, bool hasArg)
        {
            bool found;
            return Invoke(target, name, arg, hasArg, out found);
        }
        static object Invoke(object target, string name, object arg, bool hasArg, out bool found)
        {
            MethodInfo m = Pick(Methods(target.GetType(), name), arg, hasArg);
            found = m != null;
            if (m == null) return null;
            object[] args = new object[m.GetParameters().Length];
            if (args.Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args[0] = pt.IsInstanceOfType(arg) ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
            }
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException != null ? e.InnerException.ToString() : e.ToString()); }
            return null;
        }
        internal static void Call(object target, string name) { Invoke(target, name, null, false); }
        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                bool found;
                Invoke(c, name, arg, arg != null, out found);
                any |= found;
            }
            return any;
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.methodName = name;
            if (routine == null) { c.done = true; return c; }
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            Step(c);
            if (!c.done) routines.Add(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e.ToString()); c.done = true; return; }
                if (!moved) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
                c.waitingFor = cur;
                return;
            }
        }
        static void TickRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && c.owner.destroyed) c.done = true;
                if (c.done) { routines.Remove(c); continue; }
                if (Unloading(c.owner)) continue;
                YieldInstruction y = c.waitingFor as YieldInstruction;
                // A coroutine started in this frame's Start or Update that yielded null or a plain
                // value is stepped again here in the same frame; Unity resumes it only in the next
                // frame.
                if (y != null && y.KeepWaiting) continue;
                c.waitingFor = null;
                Step(c);
                if (c.done) routines.Remove(c);
            }
        }
        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner != owner) continue;
                if (name != null && c.methodName != name) continue;
                c.done = true;
                routines.Remove(c);
            }
        }

        // ---- Invoke timers ----
        internal static void AddTimer(MonoBehaviour target, string method, float delay, float repeat)
        {
            Timer t = new Timer();
            t.target = target;
            t.method = method;
            t.time = Time.time + delay;
            t.repeat = repeat;
            timers.Add(t);
        }
        internal static void CancelTimers(MonoBehaviour target, string method)
        {
            timers.RemoveAll(t => t.target == (object)target && (method == null || t.method == method));
        }
        static void TickTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.target.destroyed) { timers.Remove(t); continue; }
                if (!timers.Contains(t) || Time.time < t.time || Unloading(t.target)) continue;
                if (t.repeat > 0f) t.time += t.repeat; else timers.Remove(t);
                // A timer whose method is not found does nothing here; Unity logs that the Invoke
                // method couldn't be called.
                Call(t.target, t.method);
            }
        }
    }
}
