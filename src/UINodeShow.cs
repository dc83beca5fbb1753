/*
 * Shows or hides listed nodes by name in response to Client's UINodeShow event. It subscribes in
 * Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class UINodeShow : MonoBehaviour {
	public	GameObject[]	m_DisableNodes;
	// Use this for initialization
	void	Awake()
	{
		Singleton<Client>.Instance.UINodeShow += OnShowUI;
	}

	void	OnDestroy()
	{
		Singleton<Client>.Instance.UINodeShow -= OnShowUI;
	}

	void	OnShowUI(string name, bool openFlag)
	{
		foreach (var o in m_DisableNodes)
		{
			// Only the first node with a matching name is changed, and it is changed only when its
			// active state differs.
			if(name.Equals(o.name))
			{
				if(openFlag != o.active)
					o.SetActiveRecursively(openFlag);
				break;
			}
		}
	}
}
