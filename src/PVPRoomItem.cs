/*
 * Shows one room row in the PVP hall list. Init fills the labels, derives the room type from its
 * size and attaches the row to the scroll parent. A click copies the room label, type and name
 * into the shared PVP state and then requests to enter. Pressing toggles a highlight and records
 * the pressed state for IsPress.
 */
using UnityEngine;

public class PVPRoomItem : MonoBehaviour
{
    public int m_ID;
    public UILabel m_IDLabel;
    public UILabel m_NameLabel;
    public UILabel m_LimitLabel;
    public UILabel m_StateLabel;
    public UILabel m_NumLabel;
    public UISprite m_Back;
    UIDragObject m_Drag;

    /// <summary>
    /// Assigned in Init; OnClick uses it, so Init must run first.
    /// </summary>
    PVPRoom pvpRoom;
    /// <summary>
    /// Set from size in Init; a size other than 2 or 4 leaves it at 0.
    /// </summary>
    int m_Type;
    string m_strName;
    bool m_bPress = false;
    void Awake()
    {
        m_Drag = this.GetComponent<UIDragObject>();
    }

    void OnClick()
    {
        // The room label is written before entering, so the room screen already shows this room's
        // ID.
        pvpRoom.m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715);
        pvpRoom.m_RoomName.text += " ";
        pvpRoom.m_RoomName.text += m_ID;
        Client.Pvp.Type = m_Type;
        Client.Pvp.RoomName = m_strName;
        CClientSendMessage.SendPvpEnterRoom(m_ID);
    }

    public bool IsPress ()
    {
        return m_bPress;
    }

    void OnPress(bool pressed)
    {
        m_bPress = pressed;
        if (pressed)
        {
            m_Back.gameObject.active = true;
        }
        else
        {
            m_Back.gameObject.active = false;
        }
    }

    public void Init(PVPRoom pr, int ID, string name, int playercout, int size, int level, int state,Transform parent)
    {
        pvpRoom = pr;
        m_ID = ID;
        m_IDLabel.text = ID.ToString();
        m_NameLabel.text = name;
        m_strName = name;
        // The text ID is offset by the level, so level 3 looks up enum value 4203.
        m_LimitLabel.text = CDataMgr.GetText((EClientText)(4200 + level));
        // Only state 2 gets its own text; state 1 and any other value share the same text.
        if (state == 1)
        {
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4018);
        }
        else if (state == 2)
        {
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4019);
        }
        else
        {
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4018);
        }
        // D formats plain integers, so 3 players in a 4-seat room show "3/4".
        m_NumLabel.text = string.Format("{0:D}/{1:D}", playercout, size);
        if (size == 2) { m_Type = 1; }
        else if (size == 4) { m_Type = 2; }
        transform.parent = parent;
        Vector3 v = transform.localScale;
        v.x = 1.0f;
        v.y = 1.0f;
        v.z = 1.0f;
        transform.localScale = v;
        // The drag target is the list parent, so dragging a row moves the whole list.
        m_Drag.target = parent;
        m_Back.gameObject.active = false;
    }
}
