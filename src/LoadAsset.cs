/*
 * Loads every file in the "music" folder under the current working directory as an audio clip, one
 * at a time, and stores each in Client.AudioClips keyed by its file name without extension.
 * LoadAllAsset collects the file paths and starts the first request. Update then polls that
 * request each frame, stores its clip and starts the next. m_iIndex, m_www and m_sfileName are the
 * state passed between these calls, and Update does nothing until LoadAllAsset has found at least
 * one file.
 */
using UnityEngine;
using System.IO;


public class LoadAsset : MonoBehaviour {
	private string m_sfileName;
	private WWW m_www;
    private string[] m_fileNames;
	private int m_iIndex;
	private bool m_bLoadEnd;
	private bool m_IsLoadAsset =true;
    // Use this for initialization
	void Start () {
        // Update stays idle until LoadAllAsset switches this flag back on.
        m_IsLoadAsset = false;
        Client.LoadAudioClip= false;
        
	}
	//加载资源
	public void LoadAllAsset()
	{
		// A backslash separator is used here, which matches what GetFileName searches for.
		string sDir = System.IO.Directory.GetCurrentDirectory() + "\\music";
		if(System.IO.Directory.Exists(sDir))
		{
			m_fileNames = System.IO.Directory.GetFiles(sDir);
			if(m_fileNames!=null&& m_fileNames.Length>0)
			{
				m_IsLoadAsset = true;
				LoadOneAsset();	
			}
		}
	}
	
	void Update () {
		if(!m_IsLoadAsset)
			return;
		if(m_bLoadEnd) return;
		// Only one request is in flight at a time, so the next file is started only after this one
		// has finished.
		if(m_www!=null && m_www.isDone)
		{
			Client.AudioClips.Add(m_sfileName,m_www.GetAudioClip(false));
			m_iIndex++;
			if( m_fileNames.Length>m_iIndex)
			{
				LoadOneAsset();	
			}
			
		}
		// Loading stops for good once no request exists or the index has passed the last file.
		if( (m_www==null) || m_fileNames==null || m_fileNames.Length<=m_iIndex )
		{
			 m_bLoadEnd = true;			
		}
	}

	void LoadOneAsset()
	{
		if(m_fileNames!=null && m_fileNames.Length >= m_iIndex)
		{
			string sfileName=m_fileNames[m_iIndex];
			m_sfileName = LoadAsset.GetFileName(sfileName);
			if( m_sfileName!=null && m_sfileName!=string.Empty)
			{
				string sUrl = "file://" + sfileName;
				m_www = new WWW( sUrl );
				nLogWindow.debug("=== m_sfileName = "+m_sfileName+"========================="+ sfileName+string.Empty);
			}
			
		}
	}
	/// <summary>
	/// Returns the text after the last backslash with its last extension removed, e.g.
	/// "C:\music\song.ogg" gives "song". With no backslash, LastIndexOf returns -1 and the whole
	/// string is used. A name without a dot is returned whole. A null path returns null.
	/// </summary>
	public static string GetFileName(string path)
	{
		if(path!=null)
		{
			int start=path.LastIndexOf("\\");
			int length=path.Length;
			string type=path.Substring(start+1,length-start-1);
			length=type.Length;
			int poiindex=type.LastIndexOf(".");
			if(poiindex>=0)
				type=type.Substring(0,poiindex);
			return type;
		}
		return null;
	}

}
