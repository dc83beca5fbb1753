/*
 * Represents one seat in the PVP room. Init fills the seat from a PlayerAttr, Set copies another
 * seat's state during a seat move, and Reset empties and hides it. SetMaster and SetReady keep the
 * master and ready icons mutually exclusive, and a master seat never shows the ready icon.
 * Clicking an empty seat requests a move there. Clicking an occupied non-master seat while the
 * local player is master requests a kick.
 */
using UnityEngine;
using net_protocol;

public class PVPRoomPlayer : MonoBehaviour
{
    public int seat;
    public bool m_bMaster;
    public bool m_bReady;
    public PlayerAttr m_Attr;
    
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelHonor;
    public UILabel m_LabelFight;
    public UILabel m_LabelPing;
    public UISprite m_SpriteRole;
    public UISprite m_SpriteReady;
    public UISprite m_SpriteMaster;
	
	public GameObject friendPrefab;

    /// <summary>
    /// m_bMaster is not cleared here; Init and Set overwrite it when the seat is filled again.
    /// </summary>
    public void Reset()
    {
        m_Attr = null;
        m_bReady = false;
        Visible(false);
    }

    void Visible(bool bVisible)
    {
        m_LabelName.gameObject.active = bVisible;
        m_LabelLevel.gameObject.active = bVisible;
        m_LabelHonor.gameObject.active = bVisible;
        m_LabelFight.gameObject.active = bVisible;
        m_SpriteRole.gameObject.active = bVisible;
        m_SpriteReady.gameObject.active = bVisible;
        m_SpriteMaster.gameObject.active = bVisible;
        m_LabelPing.gameObject.active = bVisible;
    }

    public void Init(PlayerAttr attr, bool bMaster, bool bReady)
    {
        Visible(true);
        m_Attr = attr;
        // The sprite name is built from the occupation, for example occupation 3 gives "role3".
        m_SpriteRole.spriteName = "role" + attr.occupation.ToString();
        m_SpriteRole.MakePixelPerfect();
        m_bMaster = bMaster;
        m_bReady = bReady;
        if (m_bMaster) 
        {
            SetMaster();
        }
        else
        {
            SetReady(bReady);
        }

        m_LabelName.text = attr.name;
        m_LabelLevel.text = "Lvl. " + attr.level.ToString();

        m_LabelHonor.text = WDB_KnightField.GetKnight(attr.prestige);

        int total = attr.pvp_lose + attr.pvp_win;
        string str_name = CDataMgr.GetText(EClientText.E_CT_6003);
        // With no games played the label shows a bare 0 instead of dividing by zero.
        if (total == 0)
        {
            m_LabelFight.text = str_name + ": 0";
        }
        else
        {
            // The integer cast truncates; 2 wins and 1 loss give 66.6, shown as 66%.
            int vic_r = (int)((float)(m_Attr.pvp_win) / (float)(total) * 100);
            m_LabelFight.text = str_name + ": " + vic_r.ToString() + "%";
        }
    }

    public void Set(PVPRoomPlayer player)
    {
        Visible(true);
        // The ping label is not copied; it only becomes visible and updates with the next ping
        // notification.
        m_Attr = player.m_Attr;
        m_bMaster = player.m_bMaster;
        m_bReady = player.m_bReady;
        if (m_bMaster)
        {
            SetMaster();
        }
        else
        {
            SetReady(player.m_bReady);
        }
        m_LabelName.text = player.m_LabelName.text;
        m_LabelLevel.text = player.m_LabelLevel.text;
        m_LabelHonor.text = player.m_LabelHonor.text;
        m_LabelFight.text = player.m_LabelFight.text;
        m_SpriteRole.spriteName = player.m_SpriteRole.spriteName;
        m_SpriteRole.MakePixelPerfect();
    }

    public void SetReady(bool bReady)
    {
        m_bReady = bReady;
        // The flag is stored, but a master seat keeps its master icon and never shows the ready
        // icon.
        if (m_bMaster) { return; }
        if (bReady)
        {
            m_SpriteReady.gameObject.active = true;
            m_SpriteMaster.gameObject.active = false;
        }
        else
        {
            m_SpriteReady.gameObject.active = false;
            m_SpriteMaster.gameObject.active = false;
        }
    }

    public void SetMaster()
    {
        m_bMaster = true;
        m_SpriteReady.gameObject.active = false;
        m_SpriteMaster.gameObject.active = true;
    }

    void OnSeatClick()
    {
        if (m_Attr == null)
        {
            CClientSendMessage.SendPvpMoveSeat(seat);
        }
        else
        {
            // Only the room master can kick, and never from another master seat.
            if (Client.Pvp.IsMaster && !this.m_bMaster)
            {
                CClientSendMessage.SendPvpKickRole(m_Attr.role_id);
            }
        }
    }

    void OnRoleInfoClick()
    {
        if (m_Attr != null)
		{
			SmallMenuControler menuControler = null;
			if(menuControler == null)
			{
				menuControler = ((GameObject)Instantiate(friendPrefab, this.transform.position, this.transform.rotation)).GetComponent<SmallMenuControler>();
			}
			
			PlayerBasicInfoForShow info 	= new PlayerBasicInfoForShow();
			info.SetData(m_Attr.name, "", "", "", true);
			// The menu gets the name only, with other fields empty, and is offset 100 units left
			// of this seat.
			menuControler.SetBasicData(info, m_Attr.role_id, this.transform, new Vector3(-100.0f,0.0f,-10.0f));
		}
    }
}
