/*
 * Toggles the target UI object on each click, sending it OnClose before hiding it; the component
 * disables itself on wake.
 */
using UnityEngine;

public class OpenPveRankUI : MonoBehaviour 
{
	public GameObject m_UI;

	void OnClick()
    {     
        if (m_UI.active)
        {
            m_UI.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }

        // 发送开启
        m_UI.SetActiveRecursively(!m_UI.active);
	}

    void Awake()
    {
        enabled = false;
    }

}
