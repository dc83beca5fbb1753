// Stand-in for the Unity engine's Resources: assets come from PlayerLoop.ResourceProvider, else a blank placeholder of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + (systemTypeInstance == null ? "" : systemTypeInstance.FullName);
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = null;
            if (PlayerLoop.ResourceProvider != null)
            {
                PlayerLoop.assetDepth++;
                try { o = PlayerLoop.ResourceProvider(path, systemTypeInstance ?? typeof(Object)); }
                finally { PlayerLoop.assetDepth--; }
            }
            // A missing asset gives a blank placeholder here, unlike Unity, where Load returns
            // null when nothing is found at the path.
            if (o == null) o = Placeholder(path, systemTypeInstance ?? GuessType(path));
            if (o is GameObject) PlayerLoop.MarkAsset(((GameObject)o).transform);
            cache[key] = o;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Type GuessType(string path)
        {
            string p = path.ToLowerInvariant();
            if (p.Contains("prefab")) return typeof(GameObject);
            if (p.Contains("material")) return typeof(Material);
            if (p.Contains("texture") || p.Contains("icon")) return typeof(Texture2D);
            if (p.Contains("music") || p.Contains("sound")) return typeof(AudioClip);
            return typeof(GameObject);
        }

        static Object Placeholder(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object o;
            PlayerLoop.assetDepth++;
            try
            {
                if (type == typeof(GameObject) || type == typeof(Object)) o = new GameObject(name);
                else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(name).AddComponent(type);
                else if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
                else
                {
                    try { o = (Object)Activator.CreateInstance(type, true); }
                    catch (MissingMethodException) { o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
                }
            }
            finally { PlayerLoop.assetDepth--; }
            o.name = name;
            return o;
        }

        /// <summary>
        /// Empty body: the asset stays as it is and in the cache, whereas Unity frees it from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // The operation is already done when returned, whereas Unity's completes on a later
            // frame.
            op.doneValue = true;
            return op;
        }
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> r = new List<Object>(PlayerLoop.FindObjects(type, true));
            foreach (Object o in cache.Values) if (o && type.IsInstanceOfType(o) && !r.Contains(o)) r.Add(o);
            return PlayerLoop.ToTypedArray(r, type);
        }
    }
}
