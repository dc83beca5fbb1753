/*
 * Runs the PVP room screen. When the screen is enabled it builds two or four seat objects from the
 * seat prefab, based on Client.Pvp.Type. The network handlers then fill, move or clear those
 * seats, either by seat index or by the role ID of the player in the seat. Client.Pvp.Players is
 * the shared seat list, and its index matches each seat number, so any handler that indexes it
 * assumes OnEnable has already built the seats. Every three seconds the local ping is broadcast to
 * the room and reported to the server. Leaving the room destroys the seats and brings the hall
 * panels back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPRoom : MonoBehaviour
{
    public GameObject m_PvpBack;
    public GameObject m_PvpHall;
    public GameObject m_PvpRoleInfo;
    public GameObject m_PvpCreate;
    public GameObject m_PlayerPrefab;
    public UILabel m_RoomName;
    public UILabel m_PvpReady;

	/// <summary>
	/// Cached in Awake; every seat object is parented under it.
	/// </summary>
	Transform m_Transform;
	
    public GameObject kakaoFriBtn;
	public GameObject kakaoFriCon;
	
	/// <summary>
	/// Set when the room is created or fast-entered, and later passed to the friend panel.
	/// </summary>
	private int m_RoomID = 0;
	
    void Awake()
    {
        // Removed again in OnDestroy with an equal delegate, which C# delegate removal matches.
        Singleton<Client>.Instance.RoomPingNotify += new Client.OnRoomPingNotify(OnRoomPingNotify);
		
        // First call after 1 second, then every 3 seconds until OnDestroy cancels it.
        InvokeRepeating("ChangeSelfText", 1, 3);

        m_Transform = this.transform;
    }

    void OnEnable()
    {
        // Called before seats are rebuilt so that each enable starts a new seat set; AddSeat
        // numbers seats from Players.Count, so stale entries would shift every seat index.
        Client.Pvp.Clear();
        // Type 1 gives two facing seats. Type 2 gives four, added left, right, left, right, so
        // seats 0 and 2 face right and seats 1 and 3 are mirrored. Any other type builds no seats.
        if (Client.Pvp.Type == 1)
        {
            AddSeat(new Vector3(-220, -13.5f, 0), true);
            AddSeat(new Vector3(220, -13.5f, 0), false);
        }
        else if (Client.Pvp.Type == 2)
        {
            AddSeat(new Vector3(-328, 67.5f, 0), true);
            AddSeat(new Vector3(328, 67.5f, 0), false);
            AddSeat(new Vector3(-154, -13.5f, 0), true);
            AddSeat(new Vector3(154, -13.5f, 0), false);
        }
		
		// Hides the friend button when the platform field read here is false.
		if(!PlatformLogicManager.SharedManager().CallGetField<bool>("isShowKakaoAtPVP"))
		{
			kakaoFriBtn.SetActiveRecursively(false);
		}
    }
	
    void OnDestroy()
    {
        Singleton<Client>.Instance.RoomPingNotify -= new Client.OnRoomPingNotify(OnRoomPingNotify);
        CancelInvoke("ChangeSelfText");
    }

    /// <summary>
    /// Handles ping notifications from the room and the local updates made by ChangeSelfText.
    /// </summary>
    void OnRoomPingNotify(long roleid, int time)
    {
        PVPPing.changeText(Client.Pvp.Players, roleid, time);
    }

    /// <summary>
    /// Sends the same netPing value twice: once as a room broadcast packed with UsStructTo, once as
    /// a PBInt to the server. It then shows it on the local seat through the path used for received
    /// notifications.
    /// </summary>
    void ChangeSelfText()
    {
        UsPingNotify notify;
        notify.time = Singleton<Client>.Instance.netPing;
        notify.role_id = Client.ClientRole.role_id;
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, UsStructTo.StructToBytes(notify));

        net_protocol.PBInt v = new net_protocol.PBInt();
        v.int_value = Singleton<Client>.Instance.netPing;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, v);

        OnRoomPingNotify(Client.ClientRole.role_id, Singleton<Client>.Instance.netPing);
    }

    /// <summary>
    /// Seats are numbered in the order they are added, for example the second call gives seat 1.
    /// The scale is forced back to 1 after parenting so that the seat is not resized by the
    /// parent's transform.
    /// </summary>
    void AddSeat(Vector3 vPos, bool left)
    {
        GameObject go = GameObject.Instantiate(m_PlayerPrefab) as GameObject;
        Transform t = go.transform;
        t.parent = m_Transform;
        Vector3 v = t.localScale;
        v.x = 1.0f;
        v.y = 1.0f;
        v.z = 1.0f;
        t.localScale = v;
        t.localPosition = vPos;
        PVPRoomPlayer p = go.GetComponent<PVPRoomPlayer>();
        Client.Pvp.Players.Add(p);
        p.seat = (Client.Pvp.Players.Count-1);

        Transform t1 = p.m_SpriteRole.transform;
        Vector3 v2 = t1.localScale;
        // Right-side seats flip the role sprite on x so that both sides face the middle.
        v2.x *= left?1.0f:-1.0f;
        t1.localScale = v2;
        // Leaves the seat empty and hidden until Init or Set fills it.
        p.Reset();
    }
    
    /// <summary>
    /// The local player created the room, so they are placed in seat 0 as master and ready.
    /// </summary>
    public void OnRoomCreated(int roomId)
    {
        if (m_PvpCreate.active)
        {
            m_PvpCreate.SetActiveRecursively(false);
        }
        if (!m_PvpBack.active)
        {
            m_PvpBack.SetActiveRecursively(true);
        }
        if (m_PvpHall.active)
        {
            m_PvpHall.SetActiveRecursively(false);
            // DontRequireReceiver keeps the message from logging an error if the hall has no
            // OnClose handler.
            m_PvpHall.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }
        if (m_PvpRoleInfo.active)
        {
            m_PvpRoleInfo.SetActiveRecursively(false);
        }
        // Activating the object runs OnEnable, which builds the seats that the Players[0] lookup
        // below depends on.
        if (!this.gameObject.active)
        {
            this.gameObject.SetActiveRecursively(true);
        }
        Client.Pvp.IsMaster = true;
        PVPRoomPlayer my_pvp_player = Client.Pvp.Players[0];
        net_protocol.PlayerAttr attr = new net_protocol.PlayerAttr();
        attr.role_id = Client.ClientRole.role_id;
        attr.name = Client.ClientRole.name;
        attr.level = Client.ClientRole.level;
        attr.occupation = Client.ClientRole.occupation;
        attr.prestige = Client.ClientRole.prestige;
        attr.battleAttr = Client.RoleBattle.Battle;
        attr.pvp_win = Client.Pvp.PvpWinCount;
        attr.pvp_lose = Client.Pvp.PvpLostCount;
        // Equipment IDs are filled only for occupied slots; empty slots leave the PlayerAttr
        // defaults.
        CItem my_body = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (my_body != null)
        {
            attr.body = my_body.GetID();
        }
        CItem my_weapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (my_weapon != null)
        {
            attr.weapon = my_weapon.GetID();
        }
        my_pvp_player.Init(attr, true, true);

        // Localized room text, a space, then the ID; room 37 gives "<text> 37".
        m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715) + " " + roomId.ToString();
        m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_4015);
		
		m_RoomID = roomId;
    }

    public void OnRoomFastEntered(net_protocol.PBPvpRoom room, List<net_protocol.PBRoomPlayer> players)
    {
        m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715) + " " + room.id.ToString();
        // The type is set before OnRoomPlayers activates this object, so OnEnable builds the right
        // seat count. A size other than 2 or 4 keeps the previous type.
        if (room.size == 2) { Client.Pvp.Type = 1; }
        else if (room.size == 4) { Client.Pvp.Type = 2; }
        OnRoomPlayers(players);
		
		m_RoomID = room.id;
    }

    public void OnRoomPlayers(List<net_protocol.PBRoomPlayer> players)
    {
        if (m_PvpHall.active)
        {
            m_PvpHall.SetActiveRecursively(false);
        }
        if (!m_PvpBack.active)
        {
            m_PvpBack.SetActiveRecursively(true);
        }
        if (m_PvpRoleInfo.active)
        {
            m_PvpRoleInfo.SetActiveRecursively(false);
        }
        if (!this.gameObject.active)
        {
            this.gameObject.SetActiveRecursively(true);
        }

        foreach ( net_protocol.PBRoomPlayer player in players)
        {
            // Uses the server seat number directly as the list index; a seat outside the built
            // range throws.
            PVPRoomPlayer pvp_player = Client.Pvp.Players[player.seat];
            // Any nonzero master or ready flag counts as true.
            pvp_player.Init(player.player, player.isMaster==0?false:true, player.isReday==0?false:true);
        }
    }

    public void OnSeatMoved(long roleId, int seat)
    {
        foreach (PVPRoomPlayer player in Client.Pvp.Players)
        {
            if (player.m_Attr != null && player.m_Attr.role_id == roleId)
            {
                // Set must run before Reset, because Reset nulls the m_Attr that Set copies.
                Client.Pvp.Players[seat].Set(player);
                player.Reset();
                break;
            }
        }
    }

    public void OnRoomOuted(long roleId, long masterId)
    {
        // The local player leaving the room goes straight back to the hall.
        if (roleId == Client.ClientRole.role_id) { OnLeaveRoom(); return; }

        foreach (PVPRoomPlayer player in Client.Pvp.Players)
        {
            if (player.m_Attr != null)
            {
                // The new master is checked first; the seat of the player who left is cleared only
                // when that player is not the new master.
                if (player.m_Attr.role_id == masterId)
                {
                    player.SetMaster();
                    // The master is always shown as ready.
                    player.SetReady(true);
                    if (masterId == Client.ClientRole.role_id)
                    {
                        // If the local player inherits the room, the button switches to the text
                        // used for a created room.
                        m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_4015);
                        Client.Pvp.IsMaster = true;
                    }
                }
                else if (player.m_Attr.role_id == roleId)
                {
                    player.Reset();
                }
            }
        }
    }

    public void OnPlayerReadyed(bool bReady, long roleId)
    {
        // Only the local player's flag and button text change here; every player's seat icon is
        // updated below.
        if (roleId == Client.ClientRole.role_id) 
        {
            Client.Pvp.IsReady = bReady;
            if (bReady)
            {
                m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_5);
            }
            else
            {
                m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_4016);
            }
        }
        foreach (PVPRoomPlayer player in Client.Pvp.Players)
        {
            if (player.m_Attr != null && player.m_Attr.role_id == roleId)
            {
                // For a master seat SetReady stores the flag but leaves the icons alone.
                player.SetReady(bReady);
                break;
            }
        }
    }

    public void OnKickRole(long roleId)
    {
        foreach (PVPRoomPlayer player in Client.Pvp.Players)
        {
            if (player.m_Attr != null && player.m_Attr.role_id == roleId)
            {
                // If the local player is the one kicked, the whole room is left; otherwise only
                // that seat is emptied.
                if (roleId == Client.ClientRole.role_id) { OnLeaveRoom(); }
                else { player.Reset(); }
                break;
            }
        }
    }

    void OnLeaveRoom()
    {
        foreach(PVPRoomPlayer player in Client.Pvp.Players)
        {
            // Seat objects are destroyed before Client.Pvp.Clear, so the next OnEnable rebuilds
            // from an empty list.
            GameObject.Destroy((player as Component).gameObject);
        }
        Client.Pvp.Clear();
        if (this.gameObject.active)
        {
            this.gameObject.SetActiveRecursively(false);
        }
        if (!m_PvpHall.active)
        {
            m_PvpHall.SetActiveRecursively(true);
        }
        if (!m_PvpRoleInfo.active)
        {
            m_PvpRoleInfo.SetActiveRecursively(true);
        }
        // GameObject.Find returns only active objects, so the room list is refreshed only if the
        // hall object named here is active.
        GameObject pvp_hall = GameObject.Find("PVPHall");
        if (pvp_hall != null)
        {
            PVPHall hall = pvp_hall.GetComponent<PVPHall>();
            hall.ForceRequestRoomList();
        }
    }
	
	/// <summary>
	/// Loads the friend panel from Resources, places it in the container slightly in front at z =
	/// -4, and passes it the pair {1, m_RoomID}.
	/// </summary>
	void OnKakaoFriendBtnClick()
	{
		string pathPrefab = "Prefab/UI/Platform/KakaoFriendPanel";
		GameObject pref = Resources.Load(pathPrefab) as GameObject;
		GameObject go = GameObject.Instantiate(pref) as GameObject;
		go.transform.parent = kakaoFriCon.transform;
		go.transform.localPosition = new Vector3(0, 0, -4);
		go.transform.localScale = Vector3.one;
		go.SendMessage("SetDataFromRoom", new int[2] {1, m_RoomID});
		go.AddComponent<DestroyGameObjectForDisable>();
	}
}
