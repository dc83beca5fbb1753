// Stand-in for the phone package's Java plug-in "PluginTool" (its Java side, reached through AndroidJavaObject): package file checks, copying packaged data to the cache, the device's MAC address.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The package is the folder Application.dataPath: its files lie under "assets/", as the game's
/// jar:file://...!/assets/ paths read them.
/// </summary>
public class JavaPluginTool
{
    public string alertTitle;
    public string okBtnLabel;

    readonly Queue<string> mToCopy = new Queue<string>();

    static string PackagePath(string path)
    {
        return Path.Combine(Application.dataPath, "assets", path);
    }

    public bool Init()
    {
        return true;
    }

    public void SetInfoString(int index, string info)
    {
    }

    public bool DataExist(string path)
    {
        return Directory.Exists(PackagePath(path)) || File.Exists(PackagePath(path));
    }

    public bool FileExist(string path)
    {
        return File.Exists(PackagePath(path));
    }

    /// <summary>Lists the packaged files under path for CopyAFile and gives their total length in bytes.</summary>
    public int BeginCopyDataFile(string path, string destPath)
    {
        mToCopy.Clear();
        long total = 0;
        foreach (string f in Directory.GetFiles(PackagePath(path), "*", SearchOption.AllDirectories))
        {
            mToCopy.Enqueue(Path.GetRelativePath(PackagePath(string.Empty), f));
            total += new FileInfo(f).Length;
        }
        return (int)total;
    }

    /// <summary>Copies the next listed file to the same relative path under destPath; its length, or -1 when nothing is left or the copy fails.</summary>
    public int CopyAFile(string destPath)
    {
        if (mToCopy.Count == 0) return -1;
        string rel = mToCopy.Dequeue();
        try
        {
            string dest = Path.Combine(destPath, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dest)));
            File.Copy(PackagePath(rel), dest, true);
            return (int)new FileInfo(dest).Length;
        }
        catch (IOException e)
        {
            Debug.LogWarning("copy " + rel + ": " + e.Message);
            return -1;
        }
    }

    /// <summary>The vibrator: nothing to shake here.</summary>
    public void HitHard()
    {
    }

    /// <summary>A phone's app gets a fixed fake address, as Android gives since version 6.</summary>
    public static string GetMacAddress()
    {
        return "02:00:00:00:00:00";
    }
}
