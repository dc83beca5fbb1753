/*
 * Runs the room screen of a multiplayer PVE match. It fills the seat controls from server data,
 * tracks which seat is the local player's and whether that player is room master, and drives the
 * begin/ready button. Display handles joining an existing room and DisplayCreate a newly created
 * one; RoomSeatOperate and OperateRoomSeat apply later seat changes forwarded by PVEMoreControl.
 * The master can start the match or close and reopen seats, while other players toggle a ready
 * status that is sent to the server. A repeating timer started in Start broadcasts the local ping
 * and shows it on the seats, along with pings reported for others.
 */
using UnityEngine;
using net_protocol;

public class RoomControl : MonoBehaviour
{
	public GameObject BeginButton;

	public UILabel ButtonLabel;

	public RoomSeatControl[] CRoomSeats;

	public GameObject kakaoFriendBtn;
	public GameObject kakaoFriendCon;

	string[] mPingText;

	/// <summary>
	/// Seat of the local player; null until seat data names the local role, and cleared whenever
	/// the room is hidden.
	/// </summary>
	private RoomSeatControl m_CurrSeat;

	/// <summary>
	/// True when the local player is master: set by DisplayCreate, or by isMaster == 1 in seat data
	/// for the local role.
	/// </summary>
	private bool m_bRoomer;

	/// <summary>
	/// Room id used by every request sent from this screen; hiding the room does not reset it, and
	/// CurrRoomId exposes it.
	/// </summary>
	private int m_iRoomId;

	#region MonoBehaviour

	void Start()
	{
		Singleton<Client>.Instance.RoomPingNotify += this.OnRoomPingNotify;
        // First call after 1 second, then every 3 seconds until OnDestroy cancels it.
        InvokeRepeating("ChangeSelfText", 1f, 3f);
	}

    void OnRoomPingNotify(long roleid, int time)
    {
        PVPPing.changeText(CRoomSeats, roleid, time);
    }

    void ChangeSelfText()
    {

        // Sends the local ping both as a room broadcast and as a player ping report, then applies
        // it to the seats through the same method that handles incoming notifications.
        UsPingNotify usPing = new UsPingNotify();
        usPing.time = Singleton<Client>.Instance.netPing;
        usPing.role_id = Client.ClientRole.role_id;

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, UsStructTo.StructToBytes(usPing));
        PBInt pbInt = new PBInt();
        pbInt.int_value = Singleton<Client>.Instance.netPing;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pbInt);

        OnRoomPingNotify(Client.ClientRole.role_id, Singleton<Client>.Instance.netPing);
    }

	void OnDestroy()
	{
		Singleton<Client>.Instance.RoomPingNotify -= this.OnRoomPingNotify;
        CancelInvoke("ChangeSelfText");
		m_CurrSeat = null;
	}

	#endregion

	public void Display(S2CPveEnterRoom enterRoom)
	{
		// Role state is reset before the room id is checked, so an invalid id still clears the
		// master flag and current seat.
		m_bRoomer = false;
		m_CurrSeat = null;
		if (enterRoom != null)
		{
			m_iRoomId = enterRoom.room_id;

			if (m_iRoomId > 0)
			{
				Visible = true;
				if (CRoomSeats != null)
				{
					// Every seat is cleared and its RoleId zeroed before server seats are applied,
					// so seats missing from the message show empty.
					for (int i = 0; i < CRoomSeats.Length; ++i)
					{
						if (CRoomSeats[i] != null)
						{
							CRoomSeats[i].DisplayPlayerOperate(this, false, false);
							CRoomSeats[i].RoleId = 0;
						}
					}
				}
				if (enterRoom.room_seats != null)
				{
					for (int i = 0; i < enterRoom.room_seats.Count; i++)
					{
						PBPveRoomSeat cRoomSeat = enterRoom.room_seats[i];

						if (cRoomSeat != null)
						{
							// Server seats map to controls by list position; entries beyond
							// CRoomSeats.Length are skipped.
							if (i < CRoomSeats.Length)
							{
								RoomSeatControl cCurrSeat = CRoomSeats[i];
								if (cRoomSeat.player != null && cRoomSeat.player.role_id == Client.ClientRole.role_id)
								{
									if (cRoomSeat.isMaster == 1)
									{
										m_bRoomer = true;
									}
									m_CurrSeat = cCurrSeat;
									//角色位置
									Singleton<Client>.Instance.PveRoomIndex = i;
								}
								cCurrSeat.Display(this, cRoomSeat);
							}
						}
					}
				}
				this.SetButtonLabel();
				this.SetKakaoState();
			}
		}
	}
    
    /// <summary>  
    /// 得到角色位置  
    /// </summary>  
    /// <returns>角色位置.</returns>  
    /// <param name="seat">Seat.</param>  
    public int GetIndexSeat(RoomSeatControl seat){
        // Reference search; a null seat or one not in CRoomSeats gives -1.
        if(seat!=null){
            if(CRoomSeats!=null){
                for (int i = 0; i < CRoomSeats.Length; ++i)
                {
                    if (CRoomSeats[i] == seat)
                    {
                        return i;
                    }
                }
            }
        }
        return -1;
    }



	/// <summary>
	/// The creator becomes master, takes seat 0 through DisplayCreater and gets the begin button,
	/// while every other seat is reset.
	/// </summary>
	public void DisplayCreate(int roomId)
	{
		
		if (roomId > 0)
		{
			m_bRoomer = true;
			m_iRoomId = roomId;
			Visible = true;
			m_CurrSeat = null;
			if (CRoomSeats != null)
			{
				for (int i = 0; i < CRoomSeats.Length; ++i)
				{
					if (CRoomSeats[i] != null)
					{
						CRoomSeats[i].DisplayPlayerOperate(this, false, false);
					}
				}
				if (CRoomSeats.Length > 0)
				{
					CRoomSeats[0].DisplayCreater(this);

					if (BeginButton != null)
					{
						BeginButton.SetActiveRecursively(m_bRoomer);
					}

					if (ButtonLabel != null)
					{
						ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);
					}
				}
			}
			this.SetKakaoState();
		}
	}

	/// <summary>
	/// The master always sees E_CT_4015. Others see E_CT_5 for seat status 1 and E_CT_4016 for 0;
	/// any other status, or no current seat, leaves the text unchanged.
	/// </summary>
	public void SetButtonLabel()
	{
		if (ButtonLabel != null)
		{
			if (m_bRoomer)
			{
				ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4015);
			}
			else
			{
				if (m_CurrSeat != null)
				{
					if (m_CurrSeat.Status == 1)
					{
						ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_5);
					}
					else if (m_CurrSeat.Status == 0)
					{
						ButtonLabel.text = CDataMgr.GetText(EClientText.E_CT_4016);
					}
				}
			}
		}
	}

	public void RoomSeatOperate(PBPveRoomSeat roomSeat)
	{
		if (roomSeat != null && CRoomSeats != null)
		{

			// order indexes CRoomSeats; out-of-range orders are ignored.
			if (roomSeat.order >= 0 && roomSeat.order < CRoomSeats.Length)
			{
				RoomSeatControl cSeat = CRoomSeats[roomSeat.order];

				if (roomSeat.player != null && roomSeat.player.role_id == Client.ClientRole.role_id)
				{
					m_CurrSeat = cSeat;
					m_bRoomer = roomSeat.isMaster == 1;
				}


				cSeat.Display(this, roomSeat);


				SetButtonLabel();
			}
		}
	}

	public bool OperateRoomSeat(int seatId, int state)
	{
		if (CRoomSeats != null && seatId >= 0 && seatId < CRoomSeats.Length)
		{
			RoomSeatControl cSeat = this.CRoomSeats[seatId];
			if (cSeat != null)
			{
				// States 5 and 4 close or clear the seat, and return true if it held the local
				// player; any other state is stored as the seat status, with the ready image shown
				// for 1. Example: state 4 on the local player's seat returns true, and
				// PVEMoreControl then closes the room.
				if (state == 5 || state == 4)
				{
					if (state == 5)
					{
						cSeat.SetClose(true);
					}
					else
					{
						cSeat.DisplayPlayerOperate(this, false, false);
					}
					
					if (cSeat.RoleId == Client.ClientRole.role_id)
					{
						return true;
					}
				}
				else
				{
					cSeat.Status = state;
					cSeat.UIReadyImg.gameObject.SetActiveRecursively(state == 1);
					SetButtonLabel();
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Master-only toggle: a seat not in status 5 is cleared, with different flags for occupied and
	/// empty seats, and a seat in status 5 is reopened. The status those calls leave is then sent
	/// with the seat's index.
	/// </summary>
	public void OnRoomSeatClose(RoomSeatControl roomSeat)
	{
		if (m_bRoomer)
		{
			if (roomSeat != null)
			{
				if (roomSeat.Status != 5)
				{
					if (roomSeat.RoleId > 0)
					{
						roomSeat.DisplayPlayerOperate(this, false, false);
					}
					else
					{
						roomSeat.DisplayPlayerOperate(this, false, true);
					}
				}
				else
				{
					roomSeat.SetClose(false);
				}
				CClientSendMessage.SendPveOperateRoomSeat(m_iRoomId, GetIndexSeat(roomSeat), roomSeat.Status);
				roomSeat.RoleId = 0;
			}
		}
	}

	public void OnClickBegin()
	{
		// Scene flags and session ids are zeroed before either request is sent.
		Client.CurrentScene.IsPveMoreServer = false;
		Client.CurrentScene.IsTower = false;
		Singleton<Client>.Instance.PveLocalSessionID = 0;
		Singleton<Client>.Instance.PveSessionID = 0;
		if (m_bRoomer)
		{
			CClientSendMessage.SendPveMoreRoomStart(m_iRoomId);
		}
		else
		{
			if (m_CurrSeat != null)
			{
				// Ready toggles between 0 and 1; any other status is sent unchanged.
				if (m_CurrSeat.Status == 0)
				{
					m_CurrSeat.Status = 1;
				}
				else if (m_CurrSeat.Status == 1)
				{
					m_CurrSeat.Status = 0;
				}
				m_CurrSeat.UIReadyImg.gameObject.SetActiveRecursively(m_CurrSeat.Status == 1);
			}
			SetButtonLabel();

			CClientSendMessage.SendPveOperateRoomSeat(m_iRoomId, GetIndexSeat(m_CurrSeat), m_CurrSeat.Status);

		}
	}

	#region get set

	public int CurrRoomId
	{
		get { return m_iRoomId; }
	}

	public bool Visible
	{
		get
		{
			return this.gameObject.active;
		}
		set
		{
			this.gameObject.SetActiveRecursively(value);
			// Hiding drops the current seat; it is set again only when seat data names the local
			// role.
			if (value == false)
			{
				m_CurrSeat = null;
			}
		}
	}

	#endregion
	/// <summary>
	/// Shows or hides the friend button from a boolean platform field read by name.
	/// </summary>
	private void SetKakaoState(){
		if(PlatformLogicManager.SharedManager().CallGetField<bool>("isShowKakaoAtPVEMore")){
		kakaoFriendBtn.SetActiveRecursively(true);
		}else{
		kakaoFriendBtn.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Loads the friend panel prefab from Resources and places it under the friend container at
	/// local z -1 with unit scale. It then sends the panel the pair {2, room id} through
	/// SetDataFromRoom.
	/// </summary>
	private void OnShowKakaoFriend(){
		string kakaofriendpanel = "Prefab/UI/Platform/KakaoFriendPanel";
		GameObject kakaoFriendPanelPrefab = Resources.Load(kakaofriendpanel) as GameObject;
		GameObject kakaoFriendPanelClone = GameObject.Instantiate(kakaoFriendPanelPrefab) as GameObject;
		kakaoFriendPanelClone.transform.parent = kakaoFriendCon.transform;
		kakaoFriendPanelClone.transform.localPosition = new Vector3(0,0,-1);
		kakaoFriendPanelClone.transform.localScale = Vector3.one;
		kakaoFriendPanelClone.SendMessage("SetDataFromRoom",new int[]{2,m_iRoomId});
		kakaoFriendPanelClone.AddComponent<DestroyGameObjectForDisable>();
        
		
	}
}
