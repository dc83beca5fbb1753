/*
 * Reads and writes files under the local bundle cache folder, which the constructor creates if
 * needed. Version records are text lines of the form name$md5$source, where source is the integer
 * value of FileFrom. ReadVersionText parses these lines into BundleFileInfo entries, while the
 * append and replace methods edit version.txt one record at a time and share the m_sw writer.
 * ClientVersion.txt holds a single version string, and the Write methods store downloaded bytes,
 * some of them on a thread-pool thread.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;


public class BundleLocalIOManager
{
	private const string protocol = "file:///";
	private const string fileName = "version.txt";
	private string localDataPath;
	/// <summary>
	/// Append-mode writer on version.txt that stays open across AppendWriteVersionText calls;
	/// ReplaceWriteVersionText closes it and sets it to null before rereading the file.
	/// </summary>
	public StreamWriter m_sw = null;
	public BundleLocalIOManager()
	{
		Init();
	}

	private void Init()
	{
		localDataPath = GameDefine.BUNDLE_LOCAL_CACHE_PATH;
		DirectoryInfo folder = new DirectoryInfo(localDataPath);
		if (!folder.Exists)
		{
			folder.Create();
		}
	}

	public string GetLocalPath(string path)
	{
		return protocol + localDataPath + path;
	}
	public string GetLocalPath(string path,FileFrom ffrom)
	{
		switch (ffrom) 
		{
		case FileFrom.resourse:
			return GameDefine.BUN_LOCAL_ASSET_PATH + path;
		case FileFrom.cache:
			return protocol + localDataPath + path;
		default:
			return protocol + localDataPath + path;
		}

	}

	public bool CacheVerionIsExist()
	{
		string localPath = localDataPath + "ClientVersion.txt";
		FileInfo file = new FileInfo(localPath);
		if (file.Exists)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Returns only the first line, or string.Empty when the file is empty; StreamReader throws on
	/// a missing file, which CacheVerionIsExist can rule out beforehand.
	/// </summary>
	public string ReadCacheVersionFile()
	{
		string localPath = localDataPath + "ClientVersion.txt";
		StreamReader sr = new StreamReader(localPath);
		string str = string.Empty;

		while (!sr.EndOfStream)
		{
			str = sr.ReadLine();
			break;
		}

		sr.Close();
		return str;
	}
	
	public void WriteCacheVersionFile(string version)
	{
		string localPath = localDataPath + "ClientVersion.txt";
		StreamWriter sr = new StreamWriter(localPath);
		sr.WriteLine(version);
		sr.Close();
	}

	/// <summary>
	/// Returns an empty map when the file is absent. Lines with fewer than three '$' fields are
	/// skipped, the third field must parse as an int, and a name seen twice makes Add throw.
	/// </summary>
	public Dictionary<string, BundleFileInfo> ReadVersionText(string fullPath)
	{
		Dictionary<string, BundleFileInfo> versionList = new Dictionary<string, BundleFileInfo>();
		if (File.Exists(localDataPath + fullPath))
		{
			StreamReader sr = new StreamReader(localDataPath + fullPath);
			while (!sr.EndOfStream)
			{
				string str = sr.ReadLine();
				char[] cArr = { '$' };
				string[] sArr = str.Split(cArr);
				BundleFileInfo bfinfo = new BundleFileInfo();
				if (sArr.Length >= 3)
				{
					bfinfo.SetInfo(sArr[1], (FileFrom)int.Parse(sArr[2]));
					versionList.Add(sArr[0], bfinfo);
				}
			}
			
			sr.Close();
		}

		return versionList;
	}
	
	/// <summary>
	/// Writes name$value lines without a source field, which ReadVersionText skips unless the value
	/// itself holds another '$'.
	/// </summary>
	public void WriteVersionText(Dictionary<string, string> versionList, string fullPath)
	{
		StreamWriter sw = new StreamWriter(localDataPath + fullPath);
		foreach (KeyValuePair<string, string> kvp in versionList)
		{
			sw.WriteLine(kvp.Key + "$" + kvp.Value);
		}
		
		sw.Flush();
		sw.Close();
	}
	
	public void WriteVersionText(Dictionary<string, string> versionList, string fullPath, FileFrom ffrom)
	{
		StreamWriter sw = new StreamWriter(localDataPath + fullPath);
		foreach (KeyValuePair<string, string> kvp in versionList)
		{
			sw.WriteLine(kvp.Key + "$" + kvp.Value + "$" + ((int)ffrom).ToString());
		}
		
		sw.Flush();
		sw.Close();
	}

	/// <summary>
	/// Each line is flushed at once, so the record reaches disk while the writer stays open for the
	/// next call.
	/// </summary>
	public void AppendWriteVersionText(string bundleName, string md5, FileFrom ffrom)
	{
		if (m_sw == null)
		{
			m_sw = new StreamWriter(localDataPath + fileName, true);
		}
		m_sw.WriteLine(bundleName + "$" + md5  + "$" + ((int)ffrom).ToString());
		m_sw.Flush();
	}

	/// <summary>
	/// Rewrites version.txt with the record for bundleName replaced, keeping the other lines and
	/// their order; if no line matches, the file is rewritten unchanged. Example: with lines a$x$0
	/// and b$y$0, replacing b with md5 z gives a$x$0 and b$z$ followed by the int of ffrom.
	/// </summary>
	public void ReplaceWriteVersionText(string bundleName, string md5, FileFrom ffrom)
	{
		// The open append writer must be closed before the same file is read and rewritten.
		if(m_sw != null)
		{
			m_sw.Flush();
			m_sw.Close();
			m_sw = null;
		}
		FileInfo file = new FileInfo (localDataPath + fileName);
		if (!file.Exists)
		{
			FileStream fs = file.Create();
			fs.Close();
		}

		StreamReader sr = new StreamReader(localDataPath + fileName);
		StringBuilder sb = new StringBuilder();
		bool first = true;
		while (!sr.EndOfStream)
		{
			if (first)
			{
				first = false;
			}
			else
			{
				sb.Append("\r\n");
			}

			string str = sr.ReadLine();
			// A blank line stops the method and leaves the file as it was.
			if (string.IsNullOrEmpty(str))
			{
				sr.Close();
				return;
			}
			string[] ss = str.Split('$');
			if (ss[0] == bundleName)
			{
				sb.Append(bundleName + "$" + md5  + "$" + ((int)ffrom).ToString ());
			}
			else
			{
				sb.Append(str);
			}
		}

		sr.Close();

		// An empty file yields nothing to write, so it stays empty.
		if (sb.Length == 0)
		{
			return;
		}

		if (m_sw == null)
		{
			m_sw = new StreamWriter(localDataPath + fileName);
		}
		m_sw.WriteLine(sb.ToString());
		m_sw.Flush();
		m_sw.Close();
		// Clearing m_sw makes the next AppendWriteVersionText open a fresh append-mode writer.
		m_sw = null;
	}
	
	public void Write(byte[] bytes, string fullPath)
	{
		// The folder part is everything before the last '/' of the unified path; FileMode.Create
		// then overwrites any existing file.
		string pathTemp = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
		pathTemp = pathTemp.Substring(0, pathTemp.LastIndexOf('/'));
		DirectoryInfo folder = new DirectoryInfo(pathTemp);
		if (!folder.Exists)
		{
			folder.Create();
		}
		FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
		fs.Write(bytes, 0, bytes.Length);
		fs.Flush();
		fs.Close();
	}

	/// <summary>
	/// The folder is created on the calling thread, but the write runs later on a pool thread, so
	/// the file may not exist yet when this returns.
	/// </summary>
	public void WriteThread(byte[] bytes, string fullPath)
	{
		string pathTemp = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
		pathTemp = pathTemp.Substring(0, pathTemp.LastIndexOf('/'));
		DirectoryInfo folder = new DirectoryInfo(pathTemp);
		if (!folder.Exists)
		{
			folder.Create();
		}
		ThreadPool.QueueUserWorkItem(delegate(object x)
		                             {
			FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
			
			fs.Write(bytes, 0, bytes.Length);
			fs.Flush();
			fs.Close();
		});
	}

	public delegate void okcallback();
	/// <summary>
	/// ok runs on the pool thread after the stream is closed, not on the caller's thread.
	/// </summary>
	public void WriteThread(byte[] bytes, string fullPath, okcallback ok)
	{
		string pathTemp = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
		pathTemp = pathTemp.Substring(0, pathTemp.LastIndexOf('/'));
		DirectoryInfo folder = new DirectoryInfo(pathTemp);
		if (!folder.Exists)
		{
			folder.Create();
		}
		ThreadPool.QueueUserWorkItem(delegate(object x)
		                             {
			FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
			
			fs.Write(bytes, 0, bytes.Length);
			fs.Flush();
			fs.Close();
			ok();
		});
	}

	public void WriteThread(WWW w, string fullPath)
	{
		byte[] data = w.bytes;
		w.Dispose();
		string pathTemp = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
		pathTemp = pathTemp.Substring(0, pathTemp.LastIndexOf('/'));
		DirectoryInfo folder = new DirectoryInfo(pathTemp);
		if (!folder.Exists)
		{
			folder.Create();
		}
		
		ThreadPool.QueueUserWorkItem(delegate(object x)
		                             {
			FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
			
			// The WWW is read and disposed on the calling thread; only the copied bytes are written here.
			fs.Write(data, 0, data.Length);
			fs.Flush();
			fs.Close();
		});
	}

	/// <summary>
	/// FileInfo.Delete does nothing when the file is absent.
	/// </summary>
	public void Delete(string fullPath)
	{
		FileInfo file = new FileInfo(localDataPath + fullPath);
		file.Delete();
	}

	public bool IsExits(string fullPath)
	{
		return true;
	}
}
