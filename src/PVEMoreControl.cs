/*
 * Coordinates the multiplayer PVE screens: a hall of rooms, a scene picker for creating a room,
 * and the room itself. It switches among them through Status, which holds EPVEMoreUIStatus values.
 * Server messages enter through public handlers such as AddRoomList, CreateRoom, EnterRoom and the
 * seat handlers. These forward data to HallControl, CreateControl or RoomControl and update
 * Status; the seat handlers act only while Status is E_ROOM. Scene models are cached in
 * m_lMGameScenes, filled by loadAsset in Awake and on demand by GetMGameScene. Update pumps the
 * shared Client each frame, and a network disconnect opens the disconnect UI.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using net_protocol;

/// <summary>
/// Screen states kept in PVEMoreControl.Status; CreateControl reports 1 or 2 through EndHandler,
/// which stores them directly.
/// </summary>
public class EPVEMoreUIStatus
{
	public const int E_DA_TING = 1;

	public const int E_CREATE = 2;

	public const int E_ROOM = 3;

	public const int E_START_GAME = 4;
}

/// <summary>
/// Room states carried in PBPveRoom.state; a room created here is added to the hall as
/// ROOM_STATE_CLOSED.
/// </summary>
public class EPVERoomStatus
{
	public const int ROOM_STATE_OPEN = 1;

	public const int ROOM_STATE_CLOSED = 2;

	public const int ROOM_STATE_FULL = 3;

	public const int ROOM_STATE_LOAD = 4;

	public const int ROOM_STATE_FIGHT = 5;

	public const int ROOM_STATE_FIGHT_END = 6;

	public const int ROOM_STATE_AWARD = 7;
}

public class PVEMoreControl : MonoBehaviour
{
	public CreateControl createControl;

	public RoomControl roomControl;

	public HallControl hallControl;

	public UILabel Label;

	public TishiCentreUIController TipsCentre;
	private List<ModelGameScene> m_lMGameScenes;

	/// <summary>
	/// Battle type whose scenes loadAsset loads; HallControl requests room lists only while it is
	/// positive.
	/// </summary>
	public int BattalId;

	private int m_iorderId;

	/// <summary>
	/// OnClose, EndHandler and the seat handlers branch on this value.
	/// </summary>
	public int Status;

	#region MonoBehaviour

	void Awake()
	{
		Status = EPVEMoreUIStatus.E_DA_TING;
		if (hallControl != null)
		{
			// Label shows the room id and is only shown again once a room is entered or created.
			Label.gameObject.SetActiveRecursively(false);
			hallControl.DisplayHall(this);
		}

		// OnEnable removes and re-adds this same handler, so it stays subscribed once.
		Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;

		loadAsset(500);
	}

	void Start()
	{
		Singleton<Client>.Instance.TishiCentreDisplay += OnTishiCentreDisplay;

	}

	void Update()
	{
		if (Singleton<Client>.Instance != null)
		{
			// Pumps the shared Client every frame while this screen exists.
			Singleton<Client>.Instance.Update();
		}
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.TishiCentreDisplay -= OnTishiCentreDisplay;

		// m_lMGameScenes is created only by AddGameScene, so it may still be null here.
		if (m_lMGameScenes != null)
		{
			m_lMGameScenes.Clear();
		}

		Client.CPveMore = null;
	}

	#endregion

	private void OnTishiCentreDisplay(int text_id, string text, int color)
	{
		if (TipsCentre == null)
		{
			return;
		}

		// The tips panel is activated first so the text is set on a visible object.
		if (!TipsCentre.gameObject.active)
		{
			TipsCentre.gameObject.SetActiveRecursively(true);
		}

		TipsCentre.SetText(text_id, text, color);
	}

	#region pbmethod

	public void AddRoomList(S2CPveRoomList roomList)
	{

		if (hallControl != null && roomList != null)
		{
			hallControl.SetRoomList(roomList.rooms);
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

	public void AddGameScene(WDBSheetLine line)
	{
		if (m_lMGameScenes == null)
		{
			m_lMGameScenes = new List<ModelGameScene>();
		}
		if (CDataMgr.GameScene != null && line != null)
		{

			ModelGameScene model = new ModelGameScene();
			model.LoadConfig(CDataMgr.GameScene, line);
			m_lMGameScenes.Add(model);
		}
	}

	/// <summary>
	/// Checks the cache, then loads the scene row by id and searches again. It returns null for a
	/// non-positive id or an unknown id, or when nothing has been cached yet, because the list must
	/// exist before the lazy load is tried.
	/// </summary>
	public ModelGameScene GetMGameScene(int id)
	{
		if (id > 0 && m_lMGameScenes != null)
		{
			foreach (ModelGameScene model in m_lMGameScenes)
			{
				if (model.SceneID == id)
				{
					return model;
				}
			}

			
			AddGameScene(id);

			foreach (ModelGameScene model2 in m_lMGameScenes)
			{
				if (model2.SceneID == id)
				{
					return model2;
				}
			}
		}
		return null;
	}

	public void EnterRoom(S2CPveEnterRoom enterRoom)
	{
		if (enterRoom != null)
		{
			Status = EPVEMoreUIStatus.E_ROOM;
			if (hallControl != null)
			{
				hallControl.Visible = false;
			}

			if (Label != null)
			{
				Label.text = CDataMgr.GetText(8715) + " " + enterRoom.room_id;
				Label.gameObject.SetActiveRecursively(true);
			}

			roomControl.Display(enterRoom);
		}
	}

	public void CreateRoom(S2CPveCreateRoom createRoom)
	{
		if (createRoom != null)
		{
			if (createControl != null)
			{
				createControl.Visible = false;
			}

			Status = EPVEMoreUIStatus.E_ROOM;

			if (hallControl != null)
			{
				// The hall gets a local entry for the new room (state ROOM_STATE_CLOSED, size 4,
				// one player) without waiting for a new room list.
				PBPveRoom item = new PBPveRoom();
				item.id = createRoom.room_id;
				item.name = createRoom.room_name;
				item.secen_id = createRoom.scene_id;
				item.state = EPVERoomStatus.ROOM_STATE_CLOSED;
				item.size = 4;
				item.playerCount = 1;

				hallControl.AddRoom(item);
				hallControl.Visible = false;
			}

			if (Label != null)
			{
				Label.text = CDataMgr.GetText(8715) + " " + createRoom.room_id;
				Label.gameObject.SetActiveRecursively(true);
			}

			roomControl.DisplayCreate(createRoom.room_id);
		}
	}

	public void EnterRoomSeat(S2CPveEnterRoomSeat enterRoomSeat)
	{
		if (enterRoomSeat != null && Status == EPVEMoreUIStatus.E_ROOM)
		{
			roomControl.RoomSeatOperate(enterRoomSeat.room_seat);
		}
	}

	public void OperateRoomSeat(S2CPveOperateRoomSeat operateRoomSeat)
	{
		if (operateRoomSeat != null && Status == EPVEMoreUIStatus.E_ROOM)
		{
			// True means the local player's seat was cleared or closed, so the screen returns to
			// the hall.
			if (roomControl.OperateRoomSeat(operateRoomSeat.seat_id, operateRoomSeat.state))
			{
				CloseRoom();
			}
		}
	}

	public void RoomStart(S2CPveRoomStart roomStart)
	{
		if (roomStart != null && hallControl != null)
		{
			Status = EPVEMoreUIStatus.E_START_GAME;

			Client.PlayerList = roomStart.player_attrs;

			Client.CurrentScene.EnterPveMoreGame(roomStart.room_id, roomStart.scene_id);
		}
	}
	#endregion
	/// <summary>
	/// Loads scene models whose BattleType equals battleId, scanning rows in order. The scan stops
	/// at the first non-matching row after a match, so only the first contiguous run is loaded.
	/// Example: BattleType values 400, 500, 500, 600, 500 with battleId 500 load rows 1 and 2 and
	/// never reach row 4. BattalId is set even when no row matches.
	/// </summary>
	public void loadAsset(int battleId)
	{
		if (battleId > 0 && CDataMgr.GameScene != null)
		{
			BattalId = battleId;
			int iCount = CDataMgr.GameScene.GetRecordCount();
			if (iCount > 0)
			{
				int iBattleType = 0;
				if (CDataMgr.GameScene.GetFieldByName("BattleType", out iBattleType))
				{
					bool flag = false;
					int standard = 0;

					for (int i = 0; i < iCount; i++)
					{
						WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);
						int iBattleTypeReq = Convert.ToInt32(line.GetData(iBattleType));
						if (iBattleTypeReq == battleId)
						{
							AddGameScene(line);
							flag = true;
							standard++;
						}
						else
						{
							if (flag)
							{
								break;
							}
						}
					}
				}
			}
		}
	}

	#region ui

	private void OnCreateRoom()
	{
		print("create room......");

		Status = EPVEMoreUIStatus.E_CREATE;
		if (createControl != null)
		{
			createControl.CreateRoom(EndHandler, m_lMGameScenes);
		}
	}

	/// <summary>
	/// In the hall this leaves for the GameHall scene. In a room it sends a leave request only for
	/// a positive room id, then returns to the hall. Other statuses do nothing.
	/// </summary>
	private void OnClose()
	{
		switch (Status)
		{
			case EPVEMoreUIStatus.E_DA_TING:
				Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
				break;
			case EPVEMoreUIStatus.E_ROOM:
				if (roomControl.CurrRoomId > 0)
				{
					CClientSendMessage.SendPveLeaveRoom(roomControl.CurrRoomId);
				}
				CloseRoom();
				break;
		}
	}

	private void CloseRoom()
	{
		Status = EPVEMoreUIStatus.E_DA_TING;

		hallControl.Visible = true;
		roomControl.Visible = false;

		Label.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// CreateControl's result becomes Status directly; only E_ROOM hides the hall, so cancel (1)
	/// and create (2) just change the status.
	/// </summary>
	private void EndHandler(int status)
	{
		Status = status;
		switch (Status)
		{
			case EPVEMoreUIStatus.E_ROOM:
				{
					if (hallControl != null)
					{
						hallControl.Visible = false;
					}
				}
				break;
		}
	}

	#endregion

	void OnEnable()
	{
		// Removing before adding keeps a single subscription, since Awake has already added this
		// handler before the first OnEnable.
		Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
		Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
	}

	void OnDisable()
	{
		// The disconnect handler is removed in OnDisable and added back in OnEnable.
		Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;
	}

	private void CloseOnDisconnect()
	{
		Client.DoOpenUI(null,"disconnect");
		// Frees assets no longer referenced once the disconnect UI is opened.
		Resources.UnloadUnusedAssets();
	}
}
