// Stand-in for NGUI's UITextList: a scrolling list of text lines, kept in order.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text);
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = string.Join("\n", mLines);
	}

	public void Clear()
	{
		mLines.Clear();
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = "";
	}
}
