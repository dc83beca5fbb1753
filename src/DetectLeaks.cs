/*
 * Shows a debug panel of live object counts and offers buttons that write texture, bundle and
 * memory reports to text files, or release all bundles. OnGUI recomputes the counts on every call,
 * setting FindObjectsOfType, which returns active loaded objects, against
 * Resources.FindObjectsOfTypeAll, which also returns inactive objects and loaded assets. The Dump
 * Object button calls the static DumpObjects, which writes per-object memory sizes, the totals and
 * a count per type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        // Every line below scans all loaded objects again, and OnGUI runs at least once per frame.
        GUILayout.BeginArea(new Rect(50, 50, 300, 350), GUI.skin.box);
        GUILayout.Label("All " + FindObjectsOfType(typeof(UnityEngine.Object)).Length);
        GUILayout.Label("Textures " + FindObjectsOfType(typeof(Texture)).Length);
        GUILayout.Label("Resource Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
        GUILayout.Label("AudioClips " + FindObjectsOfType(typeof(AudioClip)).Length);
        GUILayout.Label("Meshs " + FindObjectsOfType(typeof(Mesh)).Length);
        GUILayout.Label("Materials " + FindObjectsOfType(typeof(Material)).Length);
        GUILayout.Label("GameObjects " + FindObjectsOfType(typeof(GameObject)).Length);
        GUILayout.Label("Resource GameObejcts " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
        GUILayout.Label("Components " + FindObjectsOfType(typeof(Component)).Length);
        GUILayout.Label("Renderer " + FindObjectsOfType(typeof(Renderer)).Length);

        if (GUILayout.Button("Dump Texture"))
        {
            var o = Resources.FindObjectsOfTypeAll(typeof(Texture)) as Texture[];
            // FileMode.Create replaces any existing file at this fixed path on each press.
            FileStream fs = new FileStream(@"c:/txtout.txt", FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            foreach (var t in o)
            {
                Debug.Log("Texture info:" + t.name + "|\t" + t.width + "|\t" + t.height);
                sw.WriteLine("Texture info:" + t.name + "|\t" + t.width + "|\t" + t.height);
            }
            sw.Close();
            fs.Close();
        }
        if (GUILayout.Button("Dump Bundle"))
        {
            var o = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)) as AssetBundle[];
            FileStream fs = new FileStream(@"c:/bundle.txt", FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            foreach (var t in o)
            {
                // Each line names the bundle's main asset if it has one, otherwise the bundle,
                // with the asset count appended directly; LoadAll loads every asset to get that
                // count.
                if (t.mainAsset != null)
                {
                    sw.WriteLine("bundle:" + t.mainAsset.name + t.LoadAll().Length);
                }
                else
                {
                    sw.WriteLine("bundle:" + t.name + t.LoadAll().Length);
                }
            }
            sw.Close();
            fs.Close();
        }
        if (GUILayout.Button("Release Bundle"))
        {
            Singleton<Client>.Instance.BundleManager.DestoryAllBundle(false);
        }
        if (GUILayout.Button("Dump Object"))
        {
            DetectLeaks.DumpObjects();
        }
        GUILayout.EndArea();
    }

    public static void DumpObjects()
    {
        UnityEngine.Object[] allObjects = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
        // Keyed by exact runtime type, so a subclass gets its own entry and is not counted under
        // its base type.
        Dictionary<Type, int> objectMemUsageMap = new Dictionary<Type, int>();

        //dump
        FileStream fs = new FileStream(@"c:/profile.txt", FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);

        Int32 sum = 0;
        foreach (UnityEngine.Object o in allObjects)
        {
            if (objectMemUsageMap.ContainsKey(o.GetType()))
            {
                objectMemUsageMap[o.GetType()]++;
            }
            else
            {
                objectMemUsageMap.Add(o.GetType(), 1);
            }
            int objectByte = Profiler.GetRuntimeMemorySize(o);
            // Only objects larger than 1024 bytes are listed individually, but every object's size
            // is added to the total.
            if (objectByte > 1024)
            {
                if (o.GetType() == typeof(Texture2D))
                {
                    Texture2D t = o as Texture2D;
                    sw.WriteLine(o.GetType() + " name:" + t.name + ":" + objectByte);
                }
                else if (o.GetType() == typeof(AudioClip))
                {
                    AudioClip t = o as AudioClip;
                    sw.WriteLine(o.GetType() + " name:" + t.name + ":" + objectByte);
                }
                else
                {
                	sw.WriteLine(o.GetType()+":"+objectByte);   	
                }
            }
            sum += objectByte;
        }

        // GetTotalMemory(true) forces a collection before measuring; integer division reports
        // whole megabytes, so 3,500,000 bytes prints as 3.
        sw.WriteLine("GC(M):" + System.GC.GetTotalMemory(true) / (1024 * 1024));
        sw.WriteLine("Count(M):" + sum / (1024 * 1024));
        sw.WriteLine("Object:" + allObjects.Length);

        sw.WriteLine("Platform(M)" + Singleton<PluginTool>.Instance.GetMemory());

        foreach (var data in objectMemUsageMap)
        {
            sw.WriteLine(data.Key + ":" + data.Value);
        }

        sw.Close();
        fs.Close();
    }

}
