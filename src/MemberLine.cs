/*
 * One row in the gang battle member list. Init keeps the player and shows the name, "Lvl. " plus
 * the level, and state 0. OnKillOff asks the server to remove that player unless they lead the
 * gang, then requests a fresh list.
 */
using UnityEngine;
using net_protocol;

public class MemberLine : MonoBehaviour {

    private PlayerAttr mPlayer;
    public UILabel lbl_name;
    public UILabel lbl_lvl;
    public UILabel lbl_state;
    
    public void SetName(string name)
    {
        lbl_name.text = name;
    }

    public void SetLvl(string lvl)
    {
        lbl_lvl.text = lvl;
    }

    public void SetState(int state)
    {
        // State 0 gives green with text 9020 and state 1 gives grey 0x68 with text 9021. Any other
        // value leaves the text null and the colour white.
        Color color = Color.white;
        string text = null;

        if (state == 0)
        {
            color = new Color(0, 0xff / 255f, 0);
            text = CDataMgr.GetText(9020);
        }
        else if (state == 1)
        {
            color = new Color(0x68 / 255f, 0x68 / 255f, 0x68 / 255f);
            text = CDataMgr.GetText(9021);
        }

        lbl_state.text = text;
        lbl_state.color = color;
    }

    public void Init(PlayerAttr player)
    {
        mPlayer = player;
        SetName(player.name);
        SetLvl("Lvl. " + player.level);
        SetState(0);
    }

    private void OnKillOff()
    {
        if (!Client.gangManager.IsLeader(mPlayer.role_id))
        {
            CClientSendMessage.SendGangBattleKillPlayer( mPlayer.role_id);
            CClientSendMessage.SendGangBattlePlayerList();
            
        }        
    }
	
}
