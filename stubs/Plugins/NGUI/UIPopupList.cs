// Stand-in for NGUI's UIPopupList: a list of options that a tap opens; choosing one tells the receiver by message.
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

	/// <summary>A tap opens the list: a label for each option under the popup; a tap on one chooses it and closes the list.</summary>
	void OnClick()
	{
		foreach (string item in items)
		{
			GameObject g = new GameObject(item);
			g.transform.parent = transform;
			g.AddComponent<UILabel>().text = item;
			g.AddComponent<Option>().list = this;
		}
	}

	class Option : MonoBehaviour
	{
		public UIPopupList list;

		void OnClick()
		{
			foreach (Option o in list.GetComponentsInChildren<Option>()) Destroy(o.gameObject);
			list.selection = name;
		}
	}
}
