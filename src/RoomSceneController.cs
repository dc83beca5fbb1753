/*
 * Runs the room scene as a small state machine over Status: hall, create room, room and start.
 * Server replies call EnterRoom, CreateRoom, RefreshState, KickPlayer, OperateRoomSeat and
 * RoomStart, which switch between the hall view and the RoomController view, and CloseRoom returns
 * to the hall. It also caches ModelGameScene entries for the current battle type, loaded in Awake
 * and filled in on demand by GetMGameScene, and pumps Client.Instance.Update every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoomSceneController : MonoBehaviour
{
    public RoomController roomControl;
    public HallController hallControl;
    public UILabel Label;
    public TishiCentreUIController TipsCentre;

    public UILabel countlabel;
    private List<ModelGameScene> m_lMGameScenes;

    public int TowerSceneId;

    private int m_iorderId;


    public int Status;


    void Awake()
    {
        // The scene starts in the hall state; the room label is hidden only when a hall controller
        // is set.
        Status = (int)RoomStatusEnum.ROOM_STATE_HALL;

        if (hallControl != null)
        {
            Label.gameObject.SetActiveRecursively(false);
            hallControl.DisplayHall(this);
        }

        // The disconnect handler added here is removed in OnDisable, not in OnDestroy.
        Client.Instance.NetDisconnect += CloseOnDisconnect;
        loadAsset((int)Client.TowerMgr.TowerEnterID);
    }

    void Start()
    {
        Client.Instance.TishiCentreDisplay += OnTishiCentreDisplay;
    }

    void OnEnable()
    {
        // Uses 3 when no daily count entry matches TowerSceneId; if several match, the last one
        // wins.
        int count = 3;

        foreach (net_protocol.PBCount cou in Client.Instance.m_HeroDayCountList )
        {
            if (cou.id == TowerSceneId)
            {
                count = cou == null ? 3 : cou.count;
            }
        }

        countlabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), count);
    }

    void Update()
    {
        if (Client.Instance != null)
        {
            Client.Instance.Update();
        }
    }

    void OnDestroy()
    {
        Client.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;

        if (m_lMGameScenes != null)
        {
            m_lMGameScenes.Clear();
        }
        Client.RoomSceneControl = null;
    }

    private void OnTishiCentreDisplay(int text_id, string text, int color)
    {
        if (TipsCentre == null)
        {
            return;
        }

        // The tips panel is activated on first use before its text is set.
        if (!TipsCentre.gameObject.active)
        {
            TipsCentre.gameObject.SetActiveRecursively(true);
        }
        TipsCentre.SetText(text_id, text, color);
    }

    public void AddRoomList(net_protocol.S2CRoooms roomList)
    {
        if (hallControl != null)
        {
            // The hall list is always cleared, so a null room list leaves it empty.
            hallControl.ClearRoomList();

            if (roomList != null)
            {
                hallControl.SetRoomList(roomList);
            }
       }
    }

    public void AddGameScene(int id)
    {
        if (id > 0 && CDataMgr.GameScene != null)
        {
            WDBSheetLine line = CDataMgr.GameScene.GetData(id);

            if (line != null)
            {
                AddGameScene(line);
            }
        }
    }

    /// <summary>
    /// Creates the cache on first use and appends a new entry without checking for duplicates.
    /// </summary>
    public void AddGameScene(WDBSheetLine line)
    {
        {
            if (m_lMGameScenes == null)
            {
                m_lMGameScenes = new List<ModelGameScene>();
            }

            if (CDataMgr.GameScene != null && line != null)
            {
                ModelGameScene mGameScene = new ModelGameScene();
                mGameScene.LoadConfig(CDataMgr.GameScene, line);

                m_lMGameScenes.Add(mGameScene);
            }
        }
    }

    /// <summary>
    /// Looks in the cache first and, on a miss, loads the sheet row for the id and looks again. The
    /// fallback runs only once the cache exists, so if nothing was ever added it returns null
    /// without loading; non-positive ids also give null.
    /// </summary>
    public ModelGameScene GetMGameScene(int id)
    {
        if (id > 0 && m_lMGameScenes != null)
        {
            foreach (ModelGameScene m in m_lMGameScenes)
            {
                if (m.SceneID == id)
                {
                    return m;
                }
            }

            AddGameScene(id);

            foreach (ModelGameScene m in m_lMGameScenes)
            {
                if (m.SceneID == id)
                {
                    return m;
                }
            }
        }

        return null;
    }

    public void EnterRoom(net_protocol.S2CRooomPlayers Players)
    {
        if (Players != null)
        {
            Status = (int)RoomStatusEnum.ROOM_STATE_ROOM;

            if (hallControl != null)
            {
                hallControl.Visible = false;
            }

            if (Label != null)
            {
                // The label shows the E_CT_8715 text, a space and the room id.
                Label.text = CDataMgr.GetText((int)EClientText.E_CT_8715) + " " + Players.room.id.ToString();
                Label.gameObject.SetActiveRecursively(true);
            }
            


            roomControl.Display(Players);
        }
    }

    /// <summary>
    /// Redraws the room without changing Status.
    /// </summary>
    public void RefreshState(net_protocol.S2CRooomPlayers Players)
    {
        roomControl.Display(Players);
    }

    public void KickPlayer(long roleid)
    {
        // Kicking another player clears that seat; kicking the local player returns to the hall.
        if (roleid != Client.ClientRole.role_id)
        {
            roomControl.KickPlayer(roleid);
        }
        else
        {
            CloseRoom();
        }
    }

    public void CreateRoom(net_protocol.PBRooom _room)
    {
        if (_room != null)
        {
            Status = (int)RoomStatusEnum.ROOM_STATE_ROOM;

            if (hallControl != null)
            {
                net_protocol.PBRooom tmp;
                tmp = _room; 
                // The new room is added to the hall list before the hall is hidden.
                hallControl.AddRoom(tmp);
                hallControl.Visible = false;
            }

            if (Label != null)
            {
                Label.text = CDataMgr.GetText((int)EClientText.E_CT_8715) + " " + _room.id;
                Label.gameObject.SetActiveRecursively(true);
            }
            

            roomControl.DisplayCreate(_room.id);
        }
    }

    public void OperateRoomSeat(net_protocol.S2CPveOperateRoomSeat operateRoomSeat)
    {
        // Seat updates are ignored outside the room state; a true result from RoomController
        // closes the room view.
        if (operateRoomSeat != null && Status == (int)RoomStatusEnum.ROOM_STATE_ROOM)
        {
            if (roomControl.OperateRoomSeat(operateRoomSeat.seat_id, operateRoomSeat.state))
            {
                CloseRoom();
            }
        }
    }

    public void RoomStart(net_protocol.S2CPveRoomStart roomStart)
    {
        if (roomStart != null && hallControl != null)
        {
            // The start is acted on only when the room is in the hall list; the player attributes
            // are stored before entering the game.
            RoomItemController cRoomItem = hallControl.GetCRoomItem(roomStart.room_id);
            if (cRoomItem != null)
            {
                Status = (int)RoomStatusEnum.ROOM_STATE_START;
                cRoomItem.Selected = true;
                cRoomItem.SetStatus((int)net_protocol.RoomStatusEnum.ROOM_STATE_BEGIN);
                Client.PlayerList = roomStart.player_attrs;
                Client.CurrentScene.EnterPveMoreGame(roomStart.room_id, roomStart.scene_id);
            }
        }
    }

    /// <summary>
    /// Loads each game scene row whose BattleType equals battleId, scanning in row order and
    /// stopping at the first non-matching row after a match, so only the first run of matching rows
    /// is used. E.g. types 1,2,2,3,2 with battleId 2 add rows 1 and 2 and never reach row 4.
    /// Nothing loads for a non-positive id, an empty sheet or a missing BattleType column.
    /// </summary>
    public void loadAsset(int battleId)
    {
        if (battleId > 0 && CDataMgr.GameScene != null)
        {
            TowerSceneId = battleId;
            int count = CDataMgr.GameScene.GetRecordCount();
            if (count > 0)
            {
                int typeOrder = 0;
                bool isGetField = CDataMgr.GameScene.GetFieldByName(
                    "BattleType", out typeOrder);

                if (isGetField)
                {
                    bool bFind = false;
                    int iFindCnt = 0;
                    for (int i = 0; i < count; ++i)
                    {
                        WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);
                        int type = Convert.ToInt32(line.GetData(typeOrder));
                        if (type == battleId)
                        {
                            AddGameScene(line);
                            bFind = true;
                            iFindCnt++;
                        }
                        else if (bFind)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    //
    // create room button
    //
    private void OnCreateRoom()
    {
        print("create room......");

        Status = (int)RoomStatusEnum.ROOM_STATE_CREATE_ROOM;
        CClientSendMessage.SendCreateRoom(0);
    }

    private void OnFastEnter()
    {
        CClientSendMessage.SendFastEnter();
    }

    //
    // close button handler
    //
    private void OnClose()
    {
        // In the room state, closing leaves the room (telling the server only when a room id is
        // set) and returns to the hall; any other state loads "TowerScene".
        switch (Status)
        {
            case (int)RoomStatusEnum.ROOM_STATE_HALL:
            Client.Instance.AsyncLoadLevel("TowerScene", EClientState.E_CS_Tower);
            break;
            case (int)RoomStatusEnum.ROOM_STATE_ROOM:
            if (roomControl.CurrRoomId > 0)
            {
                CClientSendMessage.SendLeaveRoom();
            }

            CloseRoom();
            break;
            default:
            Client.Instance.AsyncLoadLevel("TowerScene", EClientState.E_CS_Tower);
            break;
        }
    }

    private void CloseRoom()
    {
        Status = (int)RoomStatusEnum.ROOM_STATE_HALL;
        hallControl.Visible = true;
        // Hiding the room view also drops its local seat reference.
        roomControl.Visible = false;
        Label.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Stores the given status and hides the hall for the room state only.
    /// </summary>
    private void EndHandler(int status)
    {  
        Status = status;
        switch (Status)
        {
            case (int)RoomStatusEnum.ROOM_STATE_ROOM:
                if (hallControl != null)
                {
                    hallControl.Visible = false;
                }


                break;
        }
    }

    void OnDisable()
    {
        Client.Instance.NetDisconnect -= CloseOnDisconnect;
    }

    private void CloseOnDisconnect()
    {
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
}
