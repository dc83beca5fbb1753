/*
 * Runs a two-seat matchmaking waiting screen. OnEnterPvpZSZZ shows the backdrop and hides the hall
 * and role-info panels. It then spawns a left seat filled with the local role and a right seat
 * with placeholder text, and starts an mm:ss search clock that Update advances. While the clock
 * runs, the right seat's portrait cycles among three sprites. OnSuccessMatchZSZZ fills the seats
 * from server room data, copies their attributes into Client.PlayerList and loads the PvP scene;
 * OnQuitZSZZ tears the seats down and restores the hall. Both walk the shared mPlayers list, whose
 * index is the seat number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PVPZSZZController : MonoBehaviour
{
    public GameObject mPvpBack;
    public GameObject mPvpHall;
    public GameObject mPvpRoleInfo;
    public GameObject mPlayerPrefab;

    public UILabel mRoomName;
    public UILabel mSearchTimeLable;

    /// <summary>
    /// Position in this list equals the seat number AddSeat assigns, so the server's seat values
    /// index it directly.
    /// </summary>
    List<PVPRoomPlayer> mPlayers = new List<PVPRoomPlayer>();
    /// <summary>
    /// Element 0 counts minutes and element 1 seconds; OnEnterPvpZSZZ recreates it, so each entry
    /// starts from 00:00.
    /// </summary>
    int[] mTimeNum;
    bool bShowTime;
    /// <summary>
    /// Frame time accumulated until one whole second has passed.
    /// </summary>
    float mDelta;
    /// <summary>
    /// Realtime of the last portrait swap, used to throttle UpdatePlayer.
    /// </summary>
    float mUpTime;
    private mOtherPlayerInfo mOthPlayer;

    // Update is called once per frame
    void Update()
    {
        if (bShowTime)
        {
            //更新时间
            mDelta += Time.smoothDeltaTime;
            // The clock runs on smoothed frame time, while the portrait throttle below uses
            // unscaled realtime, so the two are independent.
            UpdateTimeLable();

            // Swaps the portrait at most about five times a second, not every frame.
            if (Time.realtimeSinceStartup - mUpTime > 0.2f)
            {
                //刷新头像
                UpdatePlayer();
                mUpTime = Time.realtimeSinceStartup;
            }
        }
    }

    void UpdatePlayer()
    {
        // Only the right seat, index 1, is animated; Random.Range with int bounds returns 0 to 2,
        // matching the three names InitOthPlayerInfo stores.
        if (mPlayers.Count > 1 && mPlayers[1] != null)
        {
           
            mPlayers[1].m_SpriteRole.spriteName = mOthPlayer.picStr[UnityEngine.Random.Range(0, 3)];
        }
    }

    void UpdateTimeLable()
    {
        // The counter resets to zero rather than subtracting one, so any time past the whole
        // second is dropped.
        if (mDelta >= 1)
        {
            mTimeNum[1]++;
            mDelta = 0;
        }
        //判断计数
        if (mTimeNum[1] >= 60)
        {
            // Sixty seconds roll over into one minute, e.g. 0:60 becomes 1:00.
            mTimeNum[0]++;
            mTimeNum[1] = 0;
        }
        //特殊情况
        if (mTimeNum[0] >= 99)
        {
            // At 99 minutes both counters wrap back to zero, so the label never needs more than
            // two digits per field.
            for (int i = 0; i < 2; ++i)
                mTimeNum[i] = 0;
        }

        mSearchTimeLable.text = GetTimeStr(mTimeNum[0]) + ":" + GetTimeStr(mTimeNum[1]);
    }

    /// <summary>
    /// Pads to two digits: 7 gives "07", 42 gives "42".
    /// </summary>
    string GetTimeStr(int num)
    {
        if (num < 10)
            return string.Format("0{0:d}", num);
        return string.Format("{0:d}", num);
    }
    //竞技场战神之战
    public void OnEnterPvpZSZZ()
    {
        // Enter is the mirror of OnQuitZSZZ: it hides the hall and role info and shows the
        // backdrop and this panel.
        if (!mPvpBack.active)
        {
            mPvpBack.SetActiveRecursively(true);
        }
        if (mPvpHall.active)
        {
            mPvpHall.SetActiveRecursively(false);
            mPvpHall.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }
        if (mPvpRoleInfo.active)
        {
            mPvpRoleInfo.SetActiveRecursively(false);
        }
        if (!gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
        }

        // Must run before AddSeat, because the right seat copies its placeholder labels from
        // mOthPlayer.
        InitOthPlayerInfo();

        mTimeNum = new int[2];
        // The left seat must be added first so it gets index 0, which InitPlayerInfo(0) fills with
        // the local role; the right seat gets index 1, which UpdatePlayer animates.
        bShowTime = false;
        //创建两个位置
        AddSeat(new Vector3(-220, -13.5f, 0), true);
        AddSeat(new Vector3(220, -13.5f, 0), false);
        InitPlayerInfo(0);
        bShowTime = true;
    }

    void InitOthPlayerInfo()
    {
        mOthPlayer = new mOtherPlayerInfo();
        mOthPlayer.picStr = new string[] { "role0", "role1", "role2" };
        mOthPlayer.level = "Lvl. ?";
        mOthPlayer.name = "?";
        mOthPlayer.honour = "?";
        mOthPlayer.fight = CDataMgr.GetText(EClientText.E_CT_6003) + ": ?";
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        bShowTime = false;
        // Stops the clock and puts placeholder text in the label until the next entry rewrites it.
        mSearchTimeLable.text = "00:00:00";
    }

    //根据位置，初始化客户端人物信息
    void InitPlayerInfo(int idx)
    {
        // The list must already hold at least idx + 1 entries; the null check only covers an empty
        // slot.
        if (mPlayers[idx] == null)
        {
            return;
        }
        PVPRoomPlayer player = mPlayers[idx];
        // Builds a room-player record from the local client's role, battle and PvP state, so the
        // left seat renders the same way server-sent players do.
        net_protocol.PlayerAttr data = new net_protocol.PlayerAttr();
        data.role_id = Client.ClientRole.role_id;
        data.name = Client.ClientRole.name;
        data.level = Client.ClientRole.level;
        data.occupation = Client.ClientRole.occupation;
        data.prestige = Client.ClientRole.prestige;
        data.battleAttr = Client.RoleBattle.Battle;
        data.pvp_win = Client.Pvp.PvpWinCount;
        data.pvp_lose = Client.Pvp.PvpLostCount;

        // Body and weapon IDs are set only when those slots hold an item; otherwise the record
        // keeps its defaults.
        CItem itemCloth = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (itemCloth != null)
        {
            data.body = itemCloth.GetID();
        }

        CItem itemWeapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (itemWeapon != null)
        {
            data.weapon = itemWeapon.GetID();
        }

        // Master and ready flags are both false, the same mapping OnSuccessMatchZSZZ uses for zero
        // values.
        player.Init(data, false, false);
    }

    void AddSeat(Vector3 vPos, bool left)
    {
        //实例化角色理由
        if (mPlayerPrefab == null)
        {
            // Without a prefab no seat is added, which shifts every later seat index.
            return;
        }
        GameObject obj = Instantiate(mPlayerPrefab) as GameObject;
        Transform t = obj.transform;
        // Parenting keeps the world transform, so the local scale is reset to 1 and the local
        // position set afterwards.
        t.parent = gameObject.transform;
        Vector3 scale = t.localScale;
        scale.x = 1; scale.y = 1; scale.z = 1;
        t.localScale = scale;
        t.localPosition = vPos; ;

        PVPRoomPlayer player = obj.GetComponent<PVPRoomPlayer>();
        // Ready and master markers stay hidden on the waiting screen.
        player.m_SpriteReady.gameObject.SetActiveRecursively(false);
        player.m_SpriteMaster.gameObject.SetActiveRecursively(false);

        mPlayers.Add(player);
        player.seat = mPlayers.Count - 1;

        if (!left)
        {
            player.m_LabelName.text = mOthPlayer.name;
            player.m_LabelLevel.text = mOthPlayer.level;
            player.m_LabelHonor.text = mOthPlayer.honour;
            player.m_LabelFight.text = mOthPlayer.fight;
        }

        // Disables every child collider so the seats cannot be clicked.
        BoxCollider[] cols = obj.GetComponentsInChildren<BoxCollider>();
        if (cols != null)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = false;
            }
        }

        Transform role = player.m_SpriteRole.transform;
        Vector3 sc = role.localScale;
        // A negative x scale mirrors the right seat's portrait horizontally.
        sc.x *= left ? 1 : -1;
        role.localScale = sc;
    }
    //离开
    void OnCancleBtn()
    {
        // Only sends the quit request; seat teardown and panel restoration happen in OnQuitZSZZ.
        CClientSendMessage.SendPvpQuitZSZZ();
    }

    public void OnQuitZSZZ()
    {
        //删除客户端自己创建的位置和人物
        foreach (PVPRoomPlayer role in mPlayers)
        {
            // Destroys the seat objects this screen created, then empties the list so seat indices
            // start from 0 again.
            Destroy(role.gameObject);
        }
        mPlayers.Clear();

        if(gameObject.active)
        {
            gameObject.SetActiveRecursively(false);
        }

        if (!mPvpHall.active)
        {
            mPvpHall.SetActiveRecursively(true);
        }

        if (!mPvpRoleInfo.active)
        {
            mPvpRoleInfo.SetActiveRecursively(true);
        }

        // Finds the hall by object name and asks it to refresh its room list; nothing is refreshed
        // if no such object exists.
        GameObject obj = GameObject.Find("PVPHall");
        if (obj != null)
        {
            PVPHall pvp = obj.GetComponent<PVPHall>();
            pvp.ForceRequestRoomList();
        }
    }
    //匹配成功，进入副本
    public void OnSuccessMatchZSZZ(net_protocol.S2CRoomPvpMatchSuccess data)
    {
        //玩家某一位置指定信息
        foreach (net_protocol.PBRoomPlayer player in data.room_players.players)
        {
            // The server's seat value is the list index, so it must be 0 or 1; isMaster and
            // isReday map any nonzero value to true.
            PVPRoomPlayer mLocalPlayer = mPlayers[player.seat];
            mLocalPlayer.Init(player.player, player.isMaster == 0 ? false : true, player.isReday == 0 ? false : true);
        }

        //设置角色数据
        Client.PlayerList.Clear();
        // Rebuilds the player list in seat order; the local role's entry also gets the current
        // fairy ID appended to its sprites list.
        foreach (PVPRoomPlayer player in mPlayers)
        {
            if (player.m_Attr.role_id == Client.ClientRole.role_id)
            {
                //精灵
                if (Client.FairyMgr.GetFairy() != null)
                {
                    player.m_Attr.sprites.Add(Client.FairyMgr.GetFairy().ID);
                }
            }
            Client.PlayerList.Add(player.m_Attr);
        }

        //指定副本
        Client.CurrentScene.ID = data.scene;
        // Scene ID and type are set before the asynchronous load starts.
        Client.CurrentScene.Type = 2;
        Client.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVP);
        foreach (PVPRoomPlayer role in mPlayers)
        {
            // Seats are destroyed and the list cleared once loading begins, so a later quit does
            // not try to destroy them again.
            Destroy(role.gameObject);
        }
        mPlayers.Clear();
    }

    /// <summary>
    /// Placeholder text and portrait names for the not-yet-known opponent seat.
    /// </summary>
    struct mOtherPlayerInfo
    {
        public string[] picStr;
        public string name;
        public string level;
        public string honour;
        public string fight;
    }
}
