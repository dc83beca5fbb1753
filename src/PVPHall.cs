/*
 * Room-list panel. It shows the player's profile and PVP stats, and requests the room list on
 * enable, every m_fRefreshTime seconds and on demand. OnRoomList only stores a reply. The next
 * Update rebuilds the grid of room items from it and then clears the stored list, so each reply is
 * applied at most once. It also offers to buy extra PVP entries through a confirm box when the VIP
 * manager allows it.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PVPHall : MonoBehaviour
{
    public GameObject m_RoomPrefab;
    public UIGrid m_UIGrid;
    public PVPRoom pvpRoom;
    public UILabel m_RoleName;
    public UILabel m_RoleLevel;
    public UILabel m_RoleNobility;
    public UILabel m_RoleWinCount;
    public UILabel m_RolePKCount;
    public float m_fRefreshTime = 10;
    private float m_fCurrentTime = 0;

    public UISprite m_RoleSprite;

    /// <summary>
    /// Reply waiting to be applied by Update; null when nothing is waiting.
    /// </summary>
    private List<PBPvpRoom> m_rooms = null;
    private bool m_IsNeedUpdateRoomList = false;

    public GameObject VipAddNumBtn;


    void Awake()
    {
        this.m_RoleName.text = Client.ClientRole.name;
        this.m_RoleSprite.spriteName = "role" + Client.ClientRole.occupation;

        this.m_RoleSprite.MakePixelPerfect();
    }

    void OnEnable()
    {
        VipAddNumBtn.gameObject.SetActiveRecursively(Client.VipMgr.CanBuyPvp());

        CClientSendMessage.SendPvpRoomList(0);

        this.m_RoleLevel.text = "Lvl. " + Client.ClientRole.level;


        this.m_RoleNobility.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4005), WDB_KnightField.GetKnight(Client.ClientRole.prestige), Client.ClientRole.prestige);
        this.m_RoleWinCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4006), Client.Pvp.PvpWinCount, Client.Pvp.PvpLostCount);
        this.m_RolePKCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.PvpCount);
    }

    void OnClose()
    {
		NGUITools.RemoveChild(m_UIGrid.transform);
    }

    public void OnRoomList(int index, List<PBPvpRoom> rooms)
    {
        for (int i = 0; i < m_UIGrid.transform.GetChildCount(); ++i)
        {
            PVPRoomItem item = m_UIGrid.transform.GetChild(i).gameObject.GetComponent<PVPRoomItem>();

            // While any existing room item is pressed, the reply is dropped, so the item under the
            // press is not destroyed. A later request brings a fresh list.
            if (item.IsPress())
            {
                return;
            }
        }

        m_IsNeedUpdateRoomList = true;
        m_rooms = rooms;
    }

    void AsyncUpdateRoomList()
    {
        if (m_IsNeedUpdateRoomList && m_rooms != null)
        {
			// Old items are removed immediately, so Reposition lays out only the new ones.
			NGUITools.RemoveChildImmediate(m_UIGrid.transform);

            foreach (PBPvpRoom room in m_rooms)
            {
                GameObject obj = Instantiate(m_RoomPrefab) as GameObject;

                PVPRoomItem item = obj.GetComponent<PVPRoomItem>();
                item.Init(pvpRoom, room.id, room.name, room.playerCount, room.size, room.level, room.state, m_UIGrid.transform);
            }

            m_UIGrid.Reposition();
        }
    }

    void Update()
    {
        m_fCurrentTime += Time.deltaTime;

        if (m_fCurrentTime >= m_fRefreshTime)
        {
            m_fCurrentTime = 0;

            CClientSendMessage.SendPvpRoomList(0);
        }

        AsyncUpdateRoomList();
        // Cleared at the end of each frame, whether or not a list was applied.
        m_IsNeedUpdateRoomList = false;
        m_rooms = null;
    }

    public void ForceRequestRoomList()
    {
        m_fCurrentTime = 0;

        CClientSendMessage.SendPvpRoomList(0);
    }

    void AddPvpCount()
    {
        // check
        if (Client.VipMgr.CanBuyPvp())
        {
            // message box confirm
            MessageBox mbox = new MessageBox();

            // The price rises by PVP_AddArenaCount for every three purchases already made today
            // and is capped at 200. For example, 7 purchases with a step of 10 give (7/3+1)*10 =
            // 30.
            int numPrice = ((Client.QueryDayCountByType(DayCountEnum.DC_PVP_COUNT_BUY) / 3) + 1) * ClientValueConfig.PVP_AddArenaCount;
            numPrice = numPrice > 200 ? 200 : numPrice;
            string message = string.Format(CDataMgr.GetText(EClientText.E_CT_6004), numPrice);
            mbox.Show(message, gameObject, gameObject);
        }
    }

    public void OnPvpCountChanged(int count)
    {
        // updatepvpcount
        this.m_RolePKCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.PvpCount);
    }

    private void OnMessageBoxClickOK()
    {
        // buy
        CClientSendMessage.SendPvpAddCount();
    }
}
