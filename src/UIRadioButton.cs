using UnityEngine;

/// <summary>
/// Radio button: checking one unchecks every sibling radio button under the same parent. When it
/// becomes checked by a tap (or by "Set"/"OnChooseButton", or by check = true while Auto is on),
/// user_data is sent as user_data_send_name to each object in user_data_recvs.
/// </summary>
public class UIRadioButton : MonoBehaviour
{
	public object user_data = null;
	public GameObject[] user_data_recvs = null;
	public string user_data_send_name = "OnChoosedButton";
	public bool ClickForbidOnDataEmpty = false;
	public bool Auto = true;

	public UISprite sprite;
	public string ActiveSprite;
	public string UnactiveSprite;
	public GameObject checkSprite;

	private bool mChecked = false;

	public bool check
	{
		get { return mChecked; }
		set { Set(value, Auto); }
	}

	void Start()
	{
		ShowState();
	}

	protected virtual void ShowState()
	{
		if (sprite != null)
		{
			string name = mChecked ? ActiveSprite : UnactiveSprite;
			if (!string.IsNullOrEmpty(name))
				sprite.spriteName = name;
		}
		if (checkSprite != null)
			checkSprite.SetActiveRecursively(mChecked);
	}

	void Set(bool state)
	{
		Set(state, true);
	}

	protected void Set(bool state, bool send)
	{
		mChecked = state;
		ShowState();
		if (!state)
			return;
		if (transform.parent != null)
		{
			UIRadioButton[] radios = transform.parent.GetComponentsInChildren<UIRadioButton>();
			foreach (UIRadioButton r in radios)
			{
				if (r != this && r.transform.parent == transform.parent && r.mChecked)
				{
					r.mChecked = false;
					r.ShowState();
				}
			}
		}
		if (send)
			SendData();
	}

	void SendData()
	{
		if (user_data_recvs == null || string.IsNullOrEmpty(user_data_send_name))
			return;
		foreach (GameObject go in user_data_recvs)
		{
			if (go != null)
				go.SendMessage(user_data_send_name, user_data, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick()
	{
		if (!enabled)
			return;
		if (ClickForbidOnDataEmpty && user_data == null)
			return;
		Set(true, true);
	}

	void OnChooseButton()
	{
		Set(true, true);
	}

	void OnReset()
	{
		mChecked = false;
		ShowState();
	}
}
