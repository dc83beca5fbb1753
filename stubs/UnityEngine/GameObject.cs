// Stand-in for the Unity engine's GameObject: a named node with a Transform, components, tag, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        readonly Transform transformValue;

        internal GameObject(string name, bool detached)
        {
            this.name = name;
            tag = "Untagged";
            transformValue = new Transform();
            transformValue.gameObject = this;
            components.Add(transformValue);
        }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { PlayerLoop.Register(this); }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        /// <summary>
        /// Any int is kept as the layer here; Unity accepts only layers 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is kept as the tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> before = PlayerLoop.ActiveSet(transformValue);
            activeSelfValue = value;
            PlayerLoop.ApplyActivation(transformValue, before);
        }
        public void SetActiveRecursively(bool state)
        {
            List<GameObject> before = PlayerLoop.ActiveSet(transformValue);
            SetSelfRecursive(transformValue, state);
            PlayerLoop.ApplyActivation(transformValue, before);
        }
        static void SetSelfRecursive(Transform t, bool state)
        {
            t.gameObject.activeSelfValue = state;
            foreach (Transform c in t.children) SetSelfRecursive(c, state);
        }

        // ---- components ----
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.required != null && GetComponent(r.required) == null) AddComponent(r.required);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) PlayerLoop.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = PlayerLoop.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in transformValue.children)
            {
                c = ch.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy) return;
            r.AddRange(GetComponents(type));
            foreach (Transform ch in transformValue.children) ch.gameObject.CollectInChildren(type, includeInactive, r);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)(object)all[i];
            return r;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!PlayerLoop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy) return false;
            bool any = PlayerLoop.Send(this, methodName, parameter);
            foreach (Transform ch in transformValue.children.ToArray()) any |= ch.gameObject.Broadcast(methodName, parameter);
            return any;
        }

        // ---- find ----
        public static GameObject Find(string name) { return PlayerLoop.FindByPath(name); }
        /// <summary>
        /// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws
        /// for it.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in PlayerLoop.SceneObjects())
                if (g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
    }
}
