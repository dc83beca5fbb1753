/*
 * Sets a button's label text, using the first UILabel among its children if none is assigned.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Button Text Easy Motify")]
[ExecuteInEditMode]
public class UIButtonText : MonoBehaviour 
{
	public UILabel lable;

	void OnEnable()
	{
		if(lable == null)
			lable = GetComponentInChildren<UILabel>();
	}
	
	public void SetText(string text)
	{
		lable.text = text;
	}
}
