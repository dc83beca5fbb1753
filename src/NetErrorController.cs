/*
 * Error dialog for the two download stages. SetUIOpenData records which stage failed and shows its
 * text, and Reconnect sends a restart message to the matching downloader object.
 */
using UnityEngine;

public class NetErrorController : MonoBehaviour {

	public static string downloadlisterror ="downloadlisterror";
	public static string updateerror ="updateerror";

	
	public GameObject DownloadList;
	
	public GameObject DownloadUpdate;

	
	public UILabel Tip; 
	
	
	private string mCurrError;
	private string errorstring;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	void SetUIOpenData(object parms)
	{
		string str = parms as string;
		mCurrError = str;
		// Any other value leaves Tip unchanged and makes Reconnect do nothing.
		if (str==downloadlisterror)
		{
			Tip.text = CDataMgr.GetText(EClientText.E_CT_34);
			Client.DoTipsCentreEnd();
		}
		else if (str==updateerror)
		{
			Tip.text = CDataMgr.GetText(EClientText.E_CT_35);
		}
	}
	
	void Reconnect()
	{
		if (mCurrError == downloadlisterror)
		{
				DownloadList.SendMessage("StartDownLoadServerList");
		}
		else if (mCurrError==updateerror)
		{
			DownloadUpdate.SendMessage("StartDownloadUpdate");
		}
	}
}
