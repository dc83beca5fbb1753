/*
 * Hides the log panel on every enable; a click shows it and asks the server for the log.
 */
using System.Net.Sockets;

using UnityEngine;
public class LogClickBtn : MonoBehaviour
{
	public GameObject m_Logs;
	void OnEnable()
	{
		m_Logs.SetActiveRecursively(false);
	}

	void Start ()
	{
		
	}
	
	void OnClick()
	{
		m_Logs.SetActiveRecursively(true);
		CClientSendMessage.SendGetTigerLog ();
	}
}
