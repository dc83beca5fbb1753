/*
 * Shows the player's role summary and a table of PVE rooms, and serves as the data source for that
 * table. DisplayHall stores the PVEMoreControl whose BattalId selects which rooms to request,
 * fills the role labels and asks for the list. Update then repeats the request every m_lSendTime
 * milliseconds of server time. Server replies arrive through SetRoomList or AddRoom, which replace
 * or extend mRoomDataList and have the table reload, refresh or append a cell. Tapping a room
 * checks its scene level, moves the selection, switches PVEMoreControl to room status and sends an
 * enter request.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using net_protocol;

public class HallControl : MonoBehaviour, ILKUITableViewDataSourceInterface
{
	
	public UILabel RoleName;

	
	public UILabel RoleLevel;

	
	public UILabel RoleNobility;

	
	public UILabel RolePrestige;

	
	public UILabel RoleWin;

	
	public UISprite RoleImg;

	public string[] ImgNames;

	public GameObject RoomPrefab;
	private PVEMoreControl m_cPveMore;
	private RoomItemControl m_cRoomItem;

	/// <summary>
	/// Polling interval in server milliseconds, measured from m_lBeginTime, the time of the last
	/// request actually sent.
	/// </summary>
	private long m_lSendTime = 3000;
	private long m_lBeginTime;
	public PVEMoreRoomTableView roomTableView;
	private List<PBPveRoom> mRoomDataList = new List<PBPveRoom>();
	#region MonoBehaviour
	void Start()
	{

	}

	void OnDestroy()
	{
		m_cPveMore = null;
		m_cRoomItem = null;

	}

	void Update()
	{

		// m_lBeginTime only moves when a request goes out, so while GetRoomList is blocked it is
		// retried every frame.
		if (Client.GetServerTimeMills() - m_lBeginTime >= m_lSendTime)
		{

			GetRoomList();
		}
	}
	void OnEnable()
	{
		// Each activation starts from an empty list and binds this as data source before
		// reloading, so the table asks for rows from fresh data.
		if (mRoomDataList.Count!=0)
		{
			mRoomDataList.Clear();
		}
		roomTableView.dataSource = this;
		roomTableView.ReloadData();
		GetRoomList();
	}
	#endregion
	public void GetRoomList()
	{
		if (m_cPveMore != null &&
			m_cPveMore.BattalId > 0)
		{
			// No request is sent while the table is pressed, because CanRequestNewList is false
			// between press and release.
			if (roomTableView.CanRequestNewList())
			{
				CClientSendMessage.SendPveGetRoomList(m_cPveMore.BattalId);
				m_lBeginTime = Client.GetServerTimeMills();
			}
		}
	}

	public void DisplayHall(PVEMoreControl cPveMore)
	{
		m_cPveMore = cPveMore;
		SetName(Client.ClientRole.name);
		SetLevel(Client.ClientRole.level);
		SetNobility(Client.ClientRole.prestige);
		SetPrestige(Client.ClientRole.prestige);
		SetWin(20);
		SetImg(Client.ClientRole.occupation);
		Visible = true;
		GetRoomList();
	}

	public void SetRoomList(List<PBPveRoom> roomList)
	{
		if (roomList != null)
		{
			bool wasNull = false;
			// An empty previous list triggers a full reload. Otherwise
			// UpdateTableViewAtCurrentIndex refreshes from the top visible cell, clamped to the
			// new row count.
			if (mRoomDataList == null || mRoomDataList.Count == 0)
			{
				wasNull = true;
			}
			// The incoming list object is kept by reference, not copied.
			mRoomDataList = roomList;

			if (wasNull)
			{
				roomTableView.ReloadData();
			}
			else
			{
				
				roomTableView.UpdateTableViewAtCurrentIndex();
			}
		}

	}

	public void AddRoom(PBPveRoom room)
	{
		if (room != null)
		{
			mRoomDataList.Add(room);
			roomTableView.InsertCellAtLast();
		}
	}

	public void ClearRoomList()
	{
	}

	/// <summary>
	/// Finds the row index of the room with this id, then returns its RoomItemControl only if that
	/// row is among the table's active cells. Off-screen or unknown rooms give null.
	/// </summary>
	public RoomItemControl GetCRoomItem(int id)
	{
		int addIndex = -1;
		
		for (int i = mRoomDataList.Count,j = 0; j < i; j++) 
		{
			PBPveRoom item = mRoomDataList[j];
			if (item.id == id)
			{
				addIndex = j;
				break;
			}
		}
		if (addIndex >= 0)
		{
			LKUITableViewCell cell = roomTableView.GetCellAtIndex(addIndex);

			if (cell != null)
			{
				RoomItemControl cRoomItem = cell.GetComponent<RoomItemControl>();
				
				return cRoomItem;
			}
		}

		return null;
	}
	private void OnclickItemHandler(RoomItemControl cRoomItem)
	{
		// A role level below the room's scene level shows a tip and leaves the selection and
		// status unchanged.
		if (cRoomItem !=null && Client.ClientRole.level < cRoomItem.SceneLevel)
		{
			Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), cRoomItem.SceneLevel), 2);
			return;
		}
		


		if (m_cRoomItem != null)
		{
			m_cRoomItem.Selected = false;
			
		}

		m_cRoomItem = cRoomItem;
		m_cRoomItem.Selected = true;
		if (m_cPveMore != null)
		{
			m_cPveMore.Status = EPVEMoreUIStatus.E_ROOM;
		}

		
		if (m_cRoomItem != null)
		{
			// The room id is parsed from the item's UIID label text; Convert.ToInt32 throws if
			// that text is not a number.
			CClientSendMessage.SendPveMoreEnterRoom(Convert.ToInt32(m_cRoomItem.UIID.text));
		}
	}

	public void RemoveRoomItem(int roomId)
	{

	}

	#region get set
	public bool Visible
	{
		get
		{
			return this.gameObject.active;
		}
		set
		{
			this.gameObject.SetActiveRecursively(value);
		}
	}

	public void SetName(string name)
	{
		if (RoleName != null)
		{
			RoleName.text = name;
		}
	}

	public void SetLevel(int level)
	{
		if (RoleLevel != null)
		{
			RoleLevel.text = "Lvl. " + level;
		}
	}

	public void SetNobility(int nobility)
	{
		if (RoleNobility != null)
		{
			RoleNobility.text = WDB_KnightField.GetKnight(nobility);
		}
	}

	public void SetPrestige(int prestige)
	{
		if (RolePrestige != null)
		{
			RolePrestige.text = CDataMgr.GetText(EClientText.E_CT_6005) + " " + prestige;
		}
	}

	public void SetWin(int win)
	{
		if (RoleWin != null)
		{
			RoleWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win;
		}
	}

	public void SetImg(int profession)
	{
		// Profession indexes ImgNames, so an out-of-range value leaves the sprite unchanged.
		if (ImgNames != null && ImgNames.Length > profession && profession >= 0 && RoleImg != null)
		{
			RoleImg.spriteName = ImgNames[profession];
		}
	}


	public LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index)
	{
		// Reuses an inactive cell with the RoomItem identifier when one exists. A fresh RoomPrefab
		// clone without an LKUITableViewCell is destroyed, and null is returned.
		LKUITableViewCell cell = tableView.GetUnactivedCell("RoomItem");
		if (cell == null)
		{

			GameObject cell_go = Instantiate(RoomPrefab) as GameObject;

			cell = cell_go.GetComponent<LKUITableViewCell>();
			if (cell == null)
			{
				Destroy(cell_go);
				cell = null;
			}
		}

		if (cell != null)
		{
			RoomItemControl item = cell.GetComponent<RoomItemControl>();
			// The click handler is bound again on each call, so a reused cell reports clicks with
			// its new row's data.
			item.DisplayItem(mRoomDataList[index], new RoomItemControl.DHandler(OnclickItemHandler));
			
		}
		
		return cell;
	}

	#endregion



	public int NumberOfRowsForTableView(LKUITableView tableView)
	{
		return mRoomDataList.Count;
	}
}
