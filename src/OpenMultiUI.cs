// 打开多个UI

using UnityEngine;

[AddComponentMenu("UI Custom/OpenMultiUI")]
public class OpenMultiUI : MonoBehaviour
{
	/// <summary>
	/// Objects whose active state is flipped on each response.
	/// </summary>
	public GameObject[] m_Reverses;
	/// <summary>
	/// Objects switched on, but only if currently off.
	/// </summary>
	public GameObject[] m_Actives;
	/// <summary>
	/// Objects switched off, but only if currently on, after receiving OnClose.
	/// </summary>
	public GameObject[] m_UnActives;
	
	public bool m_bTransform;
	public ScreenEffect m_ScreenEffect;
	public ScreenEffectAsset m_TransIn;
	public ScreenEffectAsset m_TransOut;
	
	public string	m_strMethodName;
	
	/// <summary>
	/// Data held from OnClickWithData until OnResp finishes; with a transition it waits until the
	/// effect fires.
	/// </summary>
	private object m_Data = null;
	
	void OnClick()
	{
		if (!m_bTransform)
		{
			OnResp();
		}
		else if(m_ScreenEffect != null)
		{
			m_ScreenEffect.m_Asset = m_TransIn;
			m_ScreenEffect.Apply(new ScreenEffectTrigger(OnResp));
		}
	}
	
	void OnClickWithData(object data)
	{
		m_Data = data;
		OnClick();
	}
	
	void OnResp()
	{
		foreach (GameObject go in m_Reverses)
		{
			// OnClose is sent while the object is still active, before it is hidden.
			if (go.active)
				go.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
			go.SetActiveRecursively(!go.active);
		}
		
		foreach (GameObject go in m_Actives)
		{
			if (!go.active)
			{
				go.SetActiveRecursively(true);
				// Data is sent only to objects that were just switched on, and only when both data
				// and a method name are set.
				if (m_Data != null && !string.IsNullOrEmpty(m_strMethodName))
				{
					go.SendMessage(m_strMethodName, m_Data, SendMessageOptions.DontRequireReceiver);
				}	
			}
		}
		
		foreach (GameObject go in m_UnActives)
		{
			if (go.active)
			{
				go.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
				go.SetActiveRecursively(false);
			}
		}

		// After the panels change, the out transition is played with no callback.
		if (m_bTransform)
		{
			m_ScreenEffect.m_Asset = m_TransOut;
			m_ScreenEffect.Apply(null);
		}

		m_Data = null;
	}
	
	void Awake()
	{
		enabled = false;	
	}
	
	void OnMouseDown()
	{
	}
}
