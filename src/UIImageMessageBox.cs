/*
 * Message box with a text label and title and content sprites. The OnClickOK and OnClose messages
 * are forwarded as OnImageMessageBoxClickOK and OnImageMessageBoxClickCancel to CallbackGO, when
 * one is set.
 */
using UnityEngine;

public class UIImageMessageBox : MonoBehaviour {

    public UILabel m_LabelMessage;
    public UISprite m_SprTitle;
    public UISprite m_SprContent;
	private GameObject m_cb;

	/// <summary>
	/// Write-only; the box only ever sends messages to this object.
	/// </summary>
	public GameObject CallbackGO
	{
		set{m_cb=value;}
	}

    public string Message
    {
        get { return m_LabelMessage.text; }
        set { m_LabelMessage.text = value; }
    }
    public UISprite SpriteTitle
    {
        get { return m_SprTitle; }
        set { m_SprTitle = value; }
    }
    public UISprite SpriteContent
    {
        get { return m_SprContent; }
        set { m_SprContent = value; }
    }

	void Start () {
	
	}
	
	void OnClickOK()
    {
        // A GameObject converts to false when it is unassigned or destroyed, so no message is sent
        // in either case.
        if (m_cb)
	        m_cb.SendMessage("OnImageMessageBoxClickOK",SendMessageOptions.DontRequireReceiver);
    }

	void OnClose()
	{
        if (m_cb)
            m_cb.SendMessage("OnImageMessageBoxClickCancel", SendMessageOptions.DontRequireReceiver);
	}
}
