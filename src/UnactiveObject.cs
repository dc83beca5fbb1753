/*
 * Each time this component is enabled, it deactivates every listed GameObject and its children.
 */
using UnityEngine;

public class UnactiveObject : MonoBehaviour
{
	public GameObject[] m_UnActiveObject;
	void OnEnable()
	{
		foreach(GameObject go in m_UnActiveObject)
		{
			go.SetActiveRecursively(false);
		}
	}
}
