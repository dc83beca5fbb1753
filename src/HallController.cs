/*
 * Drives the hall screen: fills the player's profile labels, keeps a grid of room items and lets
 * the player pick a room to enter. DisplayHall must run first, because it stores the
 * RoomSceneController whose TowerSceneId every room-list request needs; until then GetRoomList
 * sends nothing. After that, Update sends the request again once m_lSendTime (3000) ms of
 * Client.GetServerTimeMills time have passed since the last send. SetRoomList turns each received
 * room into a RoomItemController, found by id or created from RoomPrefab. Clicks on items come
 * back through OnclickItemHandler, which checks the level and sends the enter-room request.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class HallController : MonoBehaviour
{
    public UILabel RoleName;
    public UILabel RoleLevel;
    public UILabel RoleNobility;
    public UILabel RolePrestige;
    public UILabel RoleWin;
    public UISprite RoleImg;

    public GameObject RoomPrefab;
    public Transform RoomListGird;
    public UIGrid m_uiGrid;

    /// <summary>
    /// Every item ever created stays in this list and is matched to a room by its UIID label text;
    /// ClearRoomList only hides items and removes none.
    /// </summary>
    private List<RoomItemController> m_RoomList;

    private RoomSceneController RoomScenC;
    private RoomItemController m_cRoomItem;
    /// <summary>
    /// Time in ms of the last request actually sent; with m_lSendTime of 3000, a send at 10000
    /// makes the next poll due at 13000.
    /// </summary>
    private long m_lBeginTime = 0;
    private long m_lSendTime = 3000;

    public string[] ImgNames;

    void Start()
    {
        if (RoomListGird != null)
        {
            // Overwrites any inspector-assigned grid with the one on RoomListGird, which becomes
            // null if that object has no UIGrid.
            m_uiGrid = RoomListGird.gameObject.GetComponent<UIGrid>();
        }
    }

    void OnDestroy()
    {
        RoomScenC = null;
        m_cRoomItem = null;
        if (m_RoomList != null)
        {
            m_RoomList.Clear();
        }
        m_uiGrid = null;
    }

    void Update()
    {
        // While RoomScenC is unset or its TowerSceneId is 0 or less, m_lBeginTime never advances,
        // so this check stays true and GetRoomList runs every frame without sending anything.
        if (Client.GetServerTimeMills() - m_lBeginTime >= m_lSendTime)
        {
            GetRoomList();
        }
    }

    void OnEnable()
    {
        GetRoomList();
    }

    //得到房间列表
    public void GetRoomList()
    {
        if (RoomScenC != null && RoomScenC.TowerSceneId > 0)
        {
            CClientSendMessage.SendGetRoomList(RoomScenC.TowerSceneId);
            m_lBeginTime = Client.GetServerTimeMills();
        }
    }

    public void DisplayHall(RoomSceneController room)
    {
        RoomScenC = room;
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);
        SetNobility(Client.ClientRole.prestige);
        SetPrestige(Client.ClientRole.prestige);
        SetWin(20);
        SetImg(Client.ClientRole.occupation);
        Visible = true;

        GetRoomList();
    }

    public void SetRoomList(S2CRoooms roomList)
    {
        if (roomList != null)
        {
            int count = 0;
            foreach (PBRooom proom in roomList.rooms)
            {

                if (proom != null)
                {
                    RoomItemController item = AddRoom(proom);
                    if (item != null)
                    {
                        count++;
                        // Only the item at position 0 of m_RoomList, the first one ever created,
                        // is marked selected and becomes m_cRoomItem, whatever order the rooms
                        // arrive in.
                        if (m_RoomList.IndexOf(item) == 0)
                        {
                            item.Selected = true;
                            m_cRoomItem = item;
                        }
                    }
                }
            }
            if (m_uiGrid != null)
            {
                m_uiGrid.repositionNow = true;
            }
        }
    }

    public RoomItemController AddRoom(PBRooom room)
    {
        if (room != null)
        {
            RoomItemController RoomItem = GetCRoomItem(room.id);
            if (RoomItem != null)
            {
                RoomItem.DisplayItem(room, OnclickItemHandler);
                return RoomItem;
            }
        }
        return null;
    }

    public void ClearRoomList()
    {
        if (m_RoomList != null)
        {
            foreach (RoomItemController room in m_RoomList)
            {
                room.Visible = false;
            }
        }
    }

    public RoomItemController GetCRoomItem(int id)
    {
        if (m_RoomList == null)
        {
            m_RoomList = new List<RoomItemController>();
        }
        if (m_RoomList != null)
        {
            foreach (RoomItemController room in m_RoomList)
            {
                // Matching compares the label text with the id's decimal string, so an id of 7
                // matches only the text "7".
                if (room.UIID.text == id.ToString())
                {
                    return room;
                }
            }
        }

        if (RoomPrefab != null)
        {
            Transform trans = RoomPrefab.transform;
            // The item spawns at the prefab's position with this controller's rotation; after
            // reparenting, the prefab's local scale is applied again so the item keeps its prefab
            // size under the grid.
            GameObject room = Instantiate(RoomPrefab, trans.position, transform.rotation) as GameObject;
            RoomItemController ri = room.GetComponent<RoomItemController>();
            UIDragObject dragobject = room.GetComponent<UIDragObject>();
            dragobject.target = RoomListGird;
            ri.transform.parent = RoomListGird;
            ri.transform.localScale = trans.localScale;
            m_RoomList.Add(ri);

            if (m_uiGrid != null)
            {
                m_uiGrid.repositionNow = true;
            }
            return ri;
        }
        return null;
    }

    private void OnclickItemHandler(RoomItemController cRoomItem)
    {
        // A room whose SceneLevel is above the player's level only shows a tip with that level
        // formatted into the text; the selection and the enter request stay untouched.
        if (cRoomItem != null && Client.ClientRole.level < cRoomItem.SceneLevel)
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
        if (RoomScenC != null)
        {
            RoomScenC.Status = (int)RoomStatusEnum.ROOM_STATE_SELECT;
        }
        if (m_cRoomItem != null)
        {
            // The room id is read back from the UIID label, so the label must hold an integer or
            // Convert.ToInt32 throws.
            CClientSendMessage.SendEnterRoom(System.Convert.ToInt32(m_cRoomItem.UIID.text));
        }
    }


    public void RemoveRoomItem(int roomId)
    {
        if (roomId > 0)
        {
            if (m_RoomList != null)
            {
            }
        }
    }

    #region 属性

    public bool Visible
    {
        get { return gameObject.active; }
        set { gameObject.SetActiveRecursively(value); }
    }

    public void SetName(string name)
    {
        if (RoleName != null) { RoleName.text = name; }
    }

    public void SetLevel(int level)
    {
        if (RoleLevel != null) { RoleLevel.text = "Lvl. " + level; }
    }

    public void SetNobility(int nobility)
    {
        if (RoleNobility != null) { RoleNobility.text = CDataMgr.GetText(EClientText.E_CT_6002) + " : " + WDB_KnightField.GetKnight(nobility); }
    }

    public void SetPrestige(int prestige)
    {
        if (RolePrestige != null) { RolePrestige.text = CDataMgr.GetText(EClientText.E_CT_6005) + " : " + prestige; }
    }

    public void SetWin(int win)
    {
        if (RoleWin != null) { RoleWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win; }
    }

    public void SetImg(int profession)
    {
        // A negative or out-of-range profession leaves the sprite as it was.
        if (ImgNames != null && ImgNames.Length > profession && profession >= 0)
        {
            if (RoleImg != null)
            {
                RoleImg.spriteName = ImgNames[profession];
            }
        }
    }
    #endregion
}
