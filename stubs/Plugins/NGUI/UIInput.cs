// Stand-in for NGUI's UIInput: a text field that keeps the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mText;
		}
	}
}
