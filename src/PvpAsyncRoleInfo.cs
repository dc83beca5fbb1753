/*
 * Shows one arena opponent's rank, name, level and portrait. OnEnter clears Client.PlayerList and
 * sends an arena start against the stored opponent's role id.
 */
using UnityEngine;
using net_protocol;

public class PVPAsyncRoleInfo : MonoBehaviour {

	public UILabel m_Rank;
	public UILabel m_NameLabel;
	public UILabel m_Level;
	public UISprite m_Role;
	
	private PlayerAttr m_Player;
	public void Init(PBArenaPlayer player)
	{
		m_Player = player.player;
		
		m_Rank.text = player.order.ToString();
		
		m_NameLabel.text = player.player.name;
		m_Level.text = "Lvl. " + player.player.level;
		m_Role.spriteName = "role" + player.player.occupation;
		// Turns off the sprite's children while keeping the sprite object itself active.
		m_Role.gameObject.SetActiveRecursively(false);
		m_Role.gameObject.active = true;
	}
	
	private void OnEnter()
	{
		Client.PlayerList.Clear();
		CClientSendMessage.SendArenaStart(m_Player.role_id);
	}
}
