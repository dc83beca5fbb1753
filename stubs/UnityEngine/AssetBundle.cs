// Stand-in for the Unity engine's AssetBundle and AssetBundleRequest: the downloaded file's bytes are the main asset (a TextAsset); a bundle with no contents (its art is not here) has as main asset what Resources.Load gives for the asset it was built from; named assets come as Resources.Load gives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        byte[] bytes;
        Object main;
        /// <summary>The asset under Assets/Resources/ that the bundle was built from (from its file's path), or null.</summary>
        internal string resourcePath;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            AssetBundle b = new AssetBundle();
            b.bytes = binary ?? new byte[0];
            return b;
        }

        public Object mainAsset
        {
            get
            {
                if (main == null)
                {
                    if (bytes.Length == 0 && resourcePath != null) return Resources.Load(resourcePath);
                    main = new TextAsset(bytes);
                    main.name = name;
                }
                return main;
            }
        }
        public Object Load(string name, Type type)
        {
            string key = name + "|" + type.FullName;
            Object o;
            if (!loaded.TryGetValue(key, out o) || !o) { o = Resources.Load(name, type); loaded[key] = o; }
            return o;
        }
        public Object[] LoadAll()
        {
            List<Object> all = new List<Object>(loaded.Values);
            if (main != null) all.Add(main);
            return all.ToArray();
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in loaded.Values) if (!(o is GameObject)) DestroyImmediate(o);
                if (main != null) DestroyImmediate(main);
            }
            loaded.Clear();
            main = null;
            destroyed = true;
        }
    }
}
