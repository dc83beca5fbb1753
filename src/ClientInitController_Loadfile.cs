/*
 * Holds the copy stage flag that Update reads, plus the version files that record what the cache
 * holds. After a copy, WriteLocalVersionAssetBundleToTxt turns the packaged bundle list into
 * version.txt and ClientVersion.txt. NeedToCopy and readCacheVerSionText read those files back
 * when InitFiles and ShouldCopyFile decide whether a copy is needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public partial class ClientInitController : MonoBehaviour
{
    /// <summary>
    /// donot until InitFiles starts, start while FileCopy runs, and end once startup may continue;
    /// Update only acts on start and end.
    /// </summary>
    private enum copyState : int
    {
        donot = 0,
        start = 1,
        end = 2
    }

    private copyState mState = copyState.donot;
	/// <summary>
	/// mState always ends as end and the update UI is hidden, whether or not the bundle loads. An
	/// empty name means version.assetbundle, and half gives half.assetbundle. Each name$md5 line
	/// becomes a cache entry, and a repeated name makes Add throw.
	/// </summary>
	IEnumerator WriteLocalVersionAssetBundleToTxt(int kind, string ResAssetBundleFileName)
	{

        Debug.Log("have begin to write the versiontxt from  resourse");
		if (ResAssetBundleFileName == string.Empty)
		{
			ResAssetBundleFileName = "version";	
		}
        string path = GameDefine.BUN_LOCAL_ASSET_PATH+ResAssetBundleFileName+".assetbundle";
		WWW w = new WWW(path);
		yield return w;	
		if (w.assetBundle != null)
		{
			DirectoryInfo desDirInfo = new DirectoryInfo(mdesPath);
			
			if (desDirInfo.Exists == false)
			{
				desDirInfo.Create();
			}	
			
			TextAsset ta = w.assetBundle.mainAsset as TextAsset;

			MemoryStream stream = new MemoryStream(ta.bytes);

			StreamReader sr = new StreamReader(stream);
			
			Dictionary<string,BundleFileInfo> bundles = new Dictionary<string,BundleFileInfo>();
			
			while(!sr.EndOfStream)
			{
				string s = sr.ReadLine();
				char[] spiltChar = { '$' };
				string[] strings = s.Split(spiltChar);
				BundleFileInfo bf = new BundleFileInfo();
				bf.MD5 = strings[1];
				bf.FileFrom = FileFrom.cache;
				bundles.Add(strings[0],bf);
			}
			sr.Close();
			
			kind = 1;
			Dictionary<string,BundleFileInfo> temp = null;
            Debug.Log("all new ^^^^^^^^^");
            temp = bundles;
			
			// ClientVersion.txt gets the packaged version, so the next start compares equal and
			// goes through ShouldCopyFile.
			WriteVersionTxtToCache();
			
			StreamWriter sw = new StreamWriter(mdesPath + "version.txt");
			foreach(string k in temp.Keys)
			{
				sw.WriteLine(k + "$" + temp[k].MD5 + "$" +"1");
			}
			Debug.Log("copy all is " + temp.Count);
			sw.Close();
			
			w.assetBundle.Unload(true);
		}
		
        mState = copyState.end;
		SwithUIForUpdate(false);
		
	}
	public void WriteVersionTxtToCache()
	{
        StreamWriter sw = new StreamWriter(mdesPath + "ClientVersion.txt");
        sw.WriteLine(GameDefine.RESOURSE_VERSION);
        sw.Close();
	}
	
	/// <summary>
	/// Returns true when some bundle in the packaged list is missing from the cached version.txt;
	/// for example, a cache holding a and b against a package listing a, b and c. Returns false if
	/// version.txt cannot be read.
	/// </summary>
	public bool NeedToCopy(string Vertxtpath,TextAsset VerBundle)
	{
        List<string> NowList = new List<string>();
        StreamReader sr;
        try
        {
            sr = new StreamReader(Vertxtpath);

            while (!sr.EndOfStream)
            {
                string s = sr.ReadLine();
                char[] spiltChar = { '$' };
                string[] strings = s.Split(spiltChar);
                NowList.Add(strings[0]);
            }
            sr.Close();
        }
        catch
        {
            Debug.Log("read version.txt error");
            return false;
        }

        MemoryStream stream = new MemoryStream(VerBundle.bytes);
        sr = new StreamReader(stream);
        List<string> ResList = new List<string>();
        while (!sr.EndOfStream)
        {
            string s = sr.ReadLine();
            char[] spiltChar = { '$' };
            string[] strings = s.Split(spiltChar);
            ResList.Add(strings[0]);
        }
        sr.Close();
        foreach (string str in ResList)
        {
            if (NowList.Contains(str) == false)
            {
                Debug.Log("verlist have no the" + str);
                return true;
            }
        }

        return false;
	}
	/// <summary>
	/// Returns the whole file text, or 0.0.0 when the file is missing, unreadable or empty.
	/// </summary>
	public string readCacheVerSionText(string path)
	{
		string readage = string.Empty;
		try 
		{
			StreamReader sr = new StreamReader(path);
			while(!sr.EndOfStream)
			{
				readage = sr.ReadToEnd();
				break;
			}
			sr.Close();
		}
		catch
		{
		}
		if (string.IsNullOrEmpty(readage) == true )
		{
			readage = "0.0.0";
		}
		return readage;
	}

}
