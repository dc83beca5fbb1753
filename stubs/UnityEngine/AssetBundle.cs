// Stand-in for the Unity engine's AssetBundle and AssetBundleRequest: a bundle read from bytes hands out named assets, or blank placeholders of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal byte[] bytes;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public Object mainAsset { get { return Load(name); } }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            AssetBundle b = new AssetBundle();
            b.bytes = binary;
            return b;
        }
        public bool Contains(string name) { return true; }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            string key = name + "|" + type.FullName;
            Object o;
            if (!loaded.TryGetValue(key, out o) || !o) { o = Resources.Load(name, type); loaded[key] = o; }
            return o;
        }
        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.asset = Load(name, type);
            r.doneValue = true;
            return r;
        }
        public Object[] LoadAll() { return new List<Object>(loaded.Values).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) Destroy(o);
            loaded.Clear();
            destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
