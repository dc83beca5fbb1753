using UnityEngine;

/// <summary>
/// Radio button shown by its label colour: the checked one takes ActiveColor, siblings under the
/// same parent go back to their normal colour. A tap sends userData as "OnChoosedButton" to the
/// objects in userDataRecv_Order. StartActive checks it when it starts.
/// </summary>
public class UIRadioLableButton : MonoBehaviour
{
	public UILabel lable;
	public Color ActiveColor = Color.yellow;
	public Color NormalColor = Color.white;
	public bool StartActive = false;
	public object userData = null;
	public GameObject[] userDataRecv_Order = null;
	public string sendName = "OnChoosedButton";

	void Start()
	{
		if (StartActive)
			SetActive(true);
	}

	void SetActive(bool active)
	{
		if (lable != null)
			lable.color = active ? ActiveColor : NormalColor;
		if (!active || transform.parent == null)
			return;
		UIRadioLableButton[] btns = transform.parent.GetComponentsInChildren<UIRadioLableButton>();
		foreach (UIRadioLableButton b in btns)
		{
			if (b != this && b.transform.parent == transform.parent)
				b.SetActive(false);
		}
	}

	void OnClick()
	{
		SetActive(true);
		if (userDataRecv_Order == null)
			return;
		foreach (GameObject go in userDataRecv_Order)
		{
			if (go != null)
				go.SendMessage(sendName, userData, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnChooseButton()
	{
		OnClick();
	}

	void OnReset()
	{
		SetActive(false);
	}
}
