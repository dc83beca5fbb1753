/*
 * Clicking toggles a UI widget. The first click loads "Prefab/UI/" plus WidgetName from Resources
 * and adds it under Root, and the next click destroys that instance.
 */
using UnityEngine;

public class UIDynamic : MonoBehaviour {
	public GameObject Root;
	public string WidgetName;
	private GameObject mWidget;
	
	void OnClick () 
	{
		if (mWidget == null)
		{
			GameObject go = Resources.Load("Prefab/UI/" + WidgetName, typeof(GameObject))as GameObject;
			mWidget = NGUITools.AddChild(Root, go);
		}
		else
		{
			Destroy(mWidget);
			mWidget = null;
		}
	}
}
