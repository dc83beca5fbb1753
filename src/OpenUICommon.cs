/*
 * Toggles one UI object on each click. When it is visible, OnClose is sent first and then it is
 * hidden; when hidden, it is shown.
 */
using UnityEngine;

[AddComponentMenu("UI Custom/OpenUICommon")]
public class OpenUICommon : MonoBehaviour 
{
	public GameObject m_UI;
	
	void OnClick()
	{
		if (m_UI.active)
			m_UI.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
		
		m_UI.SetActiveRecursively(!m_UI.active);
	}	
	
	void Awake()
	{
		enabled = false;	
	}
}
