/*
 * Drives the room view: fills the seat controllers from server player lists, tracks whether the
 * local player is the room master and which seat is theirs, and turns the begin button into a
 * start-game or ready-toggle action. Display and DisplayCreate reset m_bRoomer and m_CurrSeat
 * before setting them, and SetButtonLabel reads both. Seat clicks come back through
 * OnRoomSeatClose. A repeating timer started in Start broadcasts the local ping until OnDestroy
 * cancels it.
 */
using UnityEngine;

public class RoomController : MonoBehaviour
{
    public GameObject BeginButton;
    public UILabel ButtonLabel;

    public RoomSeatController[] CRoomSeats;
    /// <summary>
    /// Seat of the local player, set by Display; it stays null after DisplayCreate and is cleared
    /// whenever the view is hidden.
    /// </summary>
    private RoomSeatController m_CurrSeat;

    private bool m_bRoomer;
    private int m_iRoomId;
    private string[] mPingText;

    public void Start()
    {
        Client.Instance.RoomPingNotify += OnRoomPingNotify;
        // ChangeSelfText first runs after 1 second and then every 3 seconds.
        InvokeRepeating("ChangeSelfText", 1, 3);
    }


    private void OnRoomPingNotify(long roleid, int time)
    {
        PVPPing.changeText(CRoomSeats, roleid, time);
    }

    /// <summary>
    /// Sends the local ping twice, once as a room broadcast and once as a player ping message, then
    /// updates the local seat directly through the same handler used for other players.
    /// </summary>
    private void ChangeSelfText()
    {
        UsPingNotify tmpNotify;
        tmpNotify.time = Client.Instance.netPing;
        tmpNotify.role_id = Client.ClientRole.role_id;

        Client.NetWork.SendNetMessage(
            NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST,
            NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY,
            UsStructTo.StructToBytes(tmpNotify));
        net_protocol.PBInt int_value = new net_protocol.PBInt();
        int_value.int_value = Client.Instance.netPing;
        Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, int_value);
        OnRoomPingNotify(Client.ClientRole.role_id, Client.Instance.netPing);
    }

    void OnDestroy()
    {
        Client.Instance.RoomPingNotify -= OnRoomPingNotify;

        CancelInvoke("ChangeSelfText");
        m_CurrSeat = null;
    }

    public void Display(net_protocol.S2CRooomPlayers Players)
    {
        m_bRoomer = false;
        // Both are cleared before the player list is read, so a list without the local role leaves
        // the player as a non-master with no seat.
        m_CurrSeat = null;

        if (Players != null)
        {
            m_iRoomId = Players.room.id;
            if (m_iRoomId > 0)
            {
                Visible = true;
                if (CRoomSeats != null)
                {
                    // Every seat is first shown empty with its RoleId cleared, so seats missing
                    // from the new list do not keep old players.
                    foreach (RoomSeatController rs in CRoomSeats)
                    {
                        if (rs != null)
                        {
                            rs.DisplayPlayerOperate(this, false, false);
                            rs.RoleId = 0;
                        }
                    }
                }

                if (Players.players != null)
                {
                    for (int i = 0; i < Players.players.Count; ++i)
                    {
                        net_protocol.PBRooomPlayer roomSeat = Players.players[i];

                        if (roomSeat != null && i < CRoomSeats.Length && roomSeat.seat >= 0)
                        {
                            RoomSeatController cRoomSeat = CRoomSeats[roomSeat.seat];

                            if (roomSeat.player != null && roomSeat.player.role_id == Client.ClientRole.role_id)
                            {
                                if (roomSeat.isMaster == 1)
                                {
                                    m_bRoomer = true;
                                }
                                cRoomSeat.Status = roomSeat.state;
                                m_CurrSeat = cRoomSeat;
                                // PveRoomIndex is the position in the player list, not the seat
                                // number: with the local player second in the list at seat 0 it
                                // becomes 1, while m_CurrSeat is CRoomSeats[0].
                                Client.Instance.PveRoomIndex = i;
                            }

                            cRoomSeat.Display(this, roomSeat);
                        }
                    }

                    // Seat states are applied only when the player list is present; each entry
                    // equal to 1 closes the seat with that index.
                    if (Players.room.seat_state != null)
                    {
                        for (int i = 0; i < Players.room.seat_state.Count; ++i)
                        {
                            int state = Players.room.seat_state[i];
                            if (state == 1)
                            {
                                CRoomSeats[i].SetClose(true);
                            }
                        }
                    }                     
                }

                SetButtonLabel();
            }
        }
    }

    /// <summary>
    /// Linear search by reference; returns -1 when the seat or the array is null or the seat is not
    /// in the array.
    /// </summary>
    public int GetIndexSeat(RoomSeatController seat)
    {
        if (seat != null && CRoomSeats != null)
        {
            for (int i = 0; i < CRoomSeats.Length; ++i )
            {
                if (CRoomSeats[i] == seat)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Shows a just-created room with the local player as master in seat 0; non-positive ids do
    /// nothing. m_CurrSeat stays null, and OnClickBegin takes the master branch, which does not
    /// read it.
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
                foreach (RoomSeatController rs in CRoomSeats)
                {
                    if (rs != null)
                    {
                        rs.DisplayPlayerOperate(this, false, false);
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
        }
    }

    /// <summary>
    /// The master sees E_CT_4015; others see E_CT_5 when their seat status is 1 and E_CT_4016 when
    /// it is 0, and any other status or no seat leaves the text unchanged.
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

    /// <summary>
    /// State 5 closes the seat, 4 shows it empty, and any other value becomes the seat status with
    /// the ready image shown only for 1. For 4 the RoleId is not cleared first, so a true result
    /// means the local player's seat was emptied, and the caller then closes the room.
    /// </summary>
    public bool OperateRoomSeat(int seatId, int state)
    {
        if (CRoomSeats != null && seatId >= 0 && seatId < CRoomSeats.Length)
        {
            RoomSeatController rs = CRoomSeats[seatId];

            if (rs != null)
            {
                if (state == 5 || state == 4)
                {
                    if (state == 5)
                    {
                        rs.SetClose(true);
                    }
                    else
                    {
                        rs.DisplayPlayerOperate(this, false, false);
                    }

                    if (rs.RoleId == Client.ClientRole.role_id)
                    {
                        return true;//close room
                    }
                }
                else
                {
                    rs.Status = state;

                    rs.UIReadyImg.gameObject.SetActiveRecursively(state == 1);

                    SetButtonLabel();
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only the master acts. A seat not at status 5 is either cleared with a kick when occupied or
    /// marked closed with a close request when empty; a seat at status 5 is reopened with an open
    /// request. RoleId is reset in every case.
    /// </summary>
    public void OnRoomSeatClose(RoomSeatController roomSeat)
    {
        if (m_bRoomer && roomSeat != null)
        {
            if (roomSeat.Status != 5)
            {
                //kick player
                if (roomSeat.RoleId > 0)
                {
                    roomSeat.DisplayPlayerOperate(this, false, false);
                    CClientSendMessage.SendKickPlayer(roomSeat.RoleId);
                }
                else
                {
                    roomSeat.DisplayPlayerOperate(this, false, true);
                    CClientSendMessage.SendRoomSeatOpearter(GetIndexSeat(roomSeat), (int)net_protocol.OperateRoomSeatEnum.P_OPERATE_ROOM_SEAT_CLOSE);
                }
            }
            else
            {
                roomSeat.SetClose(false);
                //open room seat
                CClientSendMessage.SendRoomSeatOpearter(GetIndexSeat(roomSeat), (int)net_protocol.OperateRoomSeatEnum.P_OPERATE_ROOM_SEAT_OPEN);
            }
            roomSeat.RoleId = 0;
        }
    }

    /// <summary>
    /// The scene flags and session ids are reset before either branch runs.
    /// </summary>
    public void OnClickBegin()
    {
        Client.CurrentScene.IsPveMoreServer = false;
        Client.CurrentScene.IsTower = true;
        Client.Instance.PveLocalSessionID = 0;
        Client.Instance.PveSessionID = 0;

        if (m_bRoomer)
        {
            //call start interface
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_START_GAME);
        }
        else
        {
            //change room seat status
            if (m_CurrSeat != null)
            {
                // Toggles ready: 0 becomes 1 and 1 becomes 0, other statuses stay. E.g. status 0
                // turns the ready image on, sets the label to E_CT_5 and sends SendRoomReady(1).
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

            if (m_CurrSeat != null)
            {
                CClientSendMessage.SendRoomReady(m_CurrSeat.Status);
            }
        }
    }

    //remove a player from its seat
    public void KickPlayer(long roleid)
    {
        // Only the first seat holding that role id is cleared.
        foreach (RoomSeatController rs in CRoomSeats)
        {
            if (rs != null && rs.RoleId == roleid)
            {
                rs.DisplayPlayerOperate(this, false, false);
                rs.RoleId = 0;
                break;
            }
        }
    }

    public int CurrRoomId
    {
        get
        {
            return m_iRoomId;
        }
    }

    //property
    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActiveRecursively(value);

            // Hiding drops the local seat reference, so the begin button ignores it until Display
            // runs again.
            if (!value)
            {
                m_CurrSeat = null;
            }
        }
    }
}
