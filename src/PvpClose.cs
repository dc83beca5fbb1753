/*
 * Handles the PVP close button according to which panel is active. In a room, it finds the local
 * role's seat and quits if that seat is ready, or leaves the room otherwise. With mPvpZSZZ active,
 * it sends the ZSZZ quit. Otherwise it returns to the main panel and hides the others.
 */
using UnityEngine;

public class PVPClose : MonoBehaviour {
	
	public GameObject m_PvpRoom;
	public GameObject m_PvpMain;
	
	public GameObject m_PvpBack;
	public GameObject m_PvpRoleInfo;
	public GameObject m_PvpHall;
	public GameObject m_PvpAsync;
	public GameObject mPvpZSZZ;

	private void OnClick()
	{
		if(m_PvpRoom.active) // -------------退出战场
		{
			foreach(PVPRoomPlayer player in Client.Pvp.Players)
			{
				if(player.m_Attr != null && player.m_Attr.role_id == Client.ClientRole.role_id)
				{
					if(player.m_bReady)
						CClientSendMessage.SendPvpQuit();
					else
						CClientSendMessage.SendPvpOutRoom();
					break;
				}
			}
			
		}
		else if(mPvpZSZZ.active) //------龙神宝藏退出入口
		{
			CClientSendMessage.SendPvpQuitZSZZ();
		}
		else //------------回主界面
		{
			m_PvpMain.SetActiveRecursively(true);
			if(m_PvpBack.active)
				m_PvpBack.SetActiveRecursively(false);
	
			if(m_PvpRoleInfo.active)
				m_PvpRoleInfo.SetActiveRecursively(false);
		
			if(m_PvpHall.active)
				m_PvpHall.SetActiveRecursively(false);
		
			if(m_PvpAsync.active)
				m_PvpAsync.SetActiveRecursively(false);
		}
	}
}
