using UnityEngine;

/// <summary>
/// The message box prefab's script (made by MessageBox.Show): shows the text; OK and Cancel call
/// the given delegates, tell CallbackGO by "OnMessageBoxClickOK"/"OnMessageBoxClickCancel", and
/// close the box.
/// </summary>
public class UIMessageBoxController : MonoBehaviour
{
	public UILabel m_LabelMessage;
	public UIImageButton m_OkBtn;
	public UIImageButton m_CancelBtn;
	public MessageBox.OnOK mOnOK = null;
	public MessageBox.OnCancel mOnCancel = null;
	private GameObject m_cb;

	public GameObject CallbackGO
	{
		set { m_cb = value; }
	}

	public string Message
	{
		get { return m_LabelMessage.text; }
		set { m_LabelMessage.text = value; }
	}

	void OnClickOK()
	{
		if (mOnOK != null)
			mOnOK();
		if (m_cb)
			m_cb.SendMessage("OnMessageBoxClickOK", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	void OnClickCancel()
	{
		if (mOnCancel != null)
			mOnCancel();
		if (m_cb)
			m_cb.SendMessage("OnMessageBoxClickCancel", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	void OnClose()
	{
		OnClickCancel();
	}
}
