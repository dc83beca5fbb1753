// Stand-in for NGUI's UIPopupList: a list of options; choosing one tells the receiver by message.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();

	/// <summary>Receives functionName(string selection) when the selection changes.</summary>
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	string mSelection;

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
		}
	}
}
