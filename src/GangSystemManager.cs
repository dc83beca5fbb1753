/*
 * Holds the client-side state of one gang battle: the server's battle message, the local player's
 * camp, the battle timer, life values, the room list and award flags. InitGangBattle comes first.
 * It sorts the participants, takes the camp from the local player's position in that order, loads
 * the camp ranges and registers each player in the shared PlayerInfos map. Later server updates
 * (players joining or leaving, counts, states, PvP results) edit the stored message in place. The
 * participant lookups return null or -1 while no battle is stored, and UnInit clears the battle
 * and the per-battle flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GangSystemManager
{
    public int GangID
    {
        get { return mGangID; }
        set { mGangID = value; }
    }
    public DateTime BeginTime
    {
        get { return mBeginTime; }
        set { mBeginTime = value; }
    }
    public DateTime EndTime
    {
        get { return m_EndTime; }
        set { m_EndTime = value; }
    }
    public net_protocol.S2CGangBattle GangBattle
    {
        get { return mGangBattle; }
        set { mGangBattle = value; }
    }
    public int Camp
    {
        get { return m_iCamp; }
        set { m_iCamp = value; }
    }
    public Range OldRange
    {
        get { return mOldRange; }
        set { mOldRange = value; }
    }
    public Range NewRange
    {
        get { return mNewRange; }
        set { mNewRange = value; }
    }
    public ENUM_BATTLE_STATE BattleState
    {
        get { return mBattleState; }
        set { mBattleState = value; }
    }
    public bool RecieveCoolDown
    {
        get { return m_bRecieveCoolDown; }
        set { m_bRecieveCoolDown = value; }
    }
    public Dictionary<long, CPlayInfo> PlayerInfos
    {
        get { return mPlayerInfos; }
        set { mPlayerInfos = value; }
    }
    public Vector3 CityPos
    {
        get { return m_vCityPos; }
        set { m_vCityPos = value; }
    }
    public ENUM_ENTERGANGBATTLE EnterGangBattleType
    {
        get { return mEnterGangBattleType; }
        set { mEnterGangBattleType = value; }
    }
    public int KillCount
    {
        get { return mKillCount; }
        set { mKillCount = value; }
    }

    private int mGangID = -1;
    private DateTime mBeginTime;
    private DateTime m_EndTime;
    /// <summary>
    /// Keyed by role id. UpdatePlayerInfo fills it through Client.GangMgr, and UnInit empties it.
    /// </summary>
    protected Dictionary<long, CPlayInfo> mPlayerInfos = new Dictionary<long, CPlayInfo>();
    private net_protocol.S2CGangBattle mGangBattle;
    /// <summary>
    /// Index of the local player's participant in the sorted participant list, or -1 when the
    /// player is in no battle.
    /// </summary>
    private int m_iCamp = -1;
    private Range mOldRange;
    private Range mNewRange;
    private ENUM_BATTLE_STATE mBattleState;
    private bool m_bRecieveCoolDown = false;
    private Vector3 m_vCityPos;
    private ENUM_ENTERGANGBATTLE mEnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_NONE;
    private int mKillCount;
    private long mLife;
    private long mOldLife;
    /// <summary>
    /// -1 means no PvP result yet. SetInitPos compares it with the win value of the PvP-end type.
    /// </summary>
    private int mWinType = -1;

    private bool m_bRecieveAwardMsg = false;
    private bool m_bShowAwardUI = false;
    private net_protocol.S2CGangBattleAward mGangBattleAward;
    private List<net_protocol.PBRoomPlayer> mRoomPlayerList = new List<net_protocol.PBRoomPlayer>();

    /// <summary>
    /// Orders participants by ascending gang id, so after sorting camp 0 is the gang with the
    /// smaller id.
    /// </summary>
    private static int CompareFunc(net_protocol.PBGangBattleParticipant a, net_protocol.PBGangBattleParticipant b)
    {
        if (a.gang.gang_id < b.gang.gang_id)
            return -1;

        if (a.gang.gang_id > b.gang.gang_id)
            return 1;

        return 0;
    }

    public void InitGangBattle(net_protocol.S2CGangBattle battle)
    {
        mGangBattle = battle;
        // Sorting has to come before GetCamp, because the camp is the participant's index in this
        // list.
        mGangBattle.participants.Sort(CompareFunc);

        m_iCamp = GetCamp(Client.ClientRole.role_id);

        // InitRange reads Camp and GangID through Client.GangMgr, not through this instance's
        // fields.
        InitRange();

        UpdatePlayerInfo();

        // A battle with fewer than two sides is only logged, and setup goes on with whatever was
        // received.
        if (mGangBattle.participants.Count < 2)
        {
            Debug.LogWarning("GangBattle cout error");
        }
        mBattleState = (ENUM_BATTLE_STATE)mGangBattle.state;

        // The timer length depends on the phase: the listen phase uses the countdown before
        // fighting, and the fight phase uses the fight duration. Other states leave BeginTime and
        // EndTime unchanged.
        if (mGangBattle.state == (System.UInt32)net_protocol.S2CGangBattle.ENUM_STATE.ENUM_STATE_PVP_LISTEN)
            StartTime((long)battle.fightCountDownTime);

        if (mGangBattle.state == (System.UInt32)net_protocol.S2CGangBattle.ENUM_STATE.ENUM_STATE_PVP_FIGHT)
            StartTime((long)battle.fightTime);

        // Kill count comes from the local player's server record; if the player is not listed, the
        // previous value stays.
        net_protocol.PBGangBattlePlayer player = GetBattlePlayer(Client.ClientRole.role_id);
        if (player != null)
            mKillCount = (int)player.kill_count;
    }

    /// <summary>
    /// Adds a PlayerInfos entry for each listed role that lacks one. Existing entries are not
    /// refreshed, and roles that are no longer listed are not removed here. The local role is
    /// created with 0 as the last argument and every other role with -1.
    /// </summary>
    public void UpdatePlayerInfo()
    {
        if (mGangBattle == null)
            return;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
            for (int j = 0; j < mGangBattle.participants[i].players.Count; ++j)
            {
                long roleid = mGangBattle.participants[i].players[j].player.role_id;
                if (!Client.GangMgr.PlayerInfos.ContainsKey(roleid))
                {
                    CPlayInfo playinfo = null;
                    ENUM_PLAYER_STATE playerstate = (ENUM_PLAYER_STATE)mGangBattle.participants[i].players[j].player.state;
                    if (roleid == Client.ClientRole.role_id)
                    {
                        playinfo = new CPlayInfo(roleid, playerstate, DateTime.UtcNow, 0);
                    }
                    else
                    {
                        playinfo = new CPlayInfo(roleid, playerstate, DateTime.UtcNow, -1);
                    }
                    Client.GangMgr.PlayerInfos.Add(roleid, playinfo);
                }
            }
    }

    /// <summary>
    /// Appends the player to the first participant whose gang id matches. With no match the player
    /// is dropped, yet UpdatePlayerInfo still runs over the existing lists.
    /// </summary>
    public void AddPlayer(net_protocol.PBGangBattlePlayer pbp)
    {
        if (mGangBattle == null)
            return;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
        {
            if (mGangBattle.participants[i].gang.gang_id == pbp.player.gang_id)
            {
                mGangBattle.participants[i].players.Add(pbp);
                break;
            }
        }

        UpdatePlayerInfo();
    }

    public void RemovePlayer(net_protocol.PlayerAttr pbp)
    {
        if (mGangBattle == null)
            return;

        // The break leaves only the inner loop, so the search goes on into later participants and
        // removes the first matching entry in each.
        for (int i = 0; i < mGangBattle.participants.Count; ++i)
        {
            for (int j = 0; j < mGangBattle.participants[i].players.Count; ++j)
            {
                if (mGangBattle.participants[i].players[j].player.role_id == pbp.role_id)
                {
                    mGangBattle.participants[i].players.RemoveAt(j);
                    break;
                }
            }
        }

        // The map entry is removed whether or not the role was found in any participant.
        if (Client.GangMgr.PlayerInfos.ContainsKey(pbp.role_id))
        {
            Client.GangMgr.PlayerInfos[pbp.role_id] = null;
            Client.GangMgr.PlayerInfos.Remove(pbp.role_id);
        }

        // When the removed role is the local player, the whole battle state is torn down through
        // Client.GangMgr.UnInit.
        if (Client.ClientRole.role_id == pbp.role_id)
            Client.GangMgr.UnInit();
    }

    public void SetPlayerCount(net_protocol.S2CGangBattlePlayerCount pcount)
    {
        if (mGangBattle == null)
            return;

        // Each reported gang is matched against every participant; counts for gang ids that are
        // not in the battle are ignored.
        for (int i = 0; i < pcount.player_count.Count; ++i)
            for (int j = 0; j < mGangBattle.participants.Count; ++j)
                if (pcount.player_count[i].gang_id == mGangBattle.participants[j].gang.gang_id)
                {
                    mGangBattle.participants[j].leftCount = pcount.player_count[i].left_count;
                    mGangBattle.participants[j].totalCount = pcount.player_count[i].total_count;
                }
    }

    /// <summary>
    /// Linear search in participant order where the first match wins. Returns the player's
    /// attributes, while GetBattlePlayer returns the battle record that wraps them.
    /// </summary>
    public net_protocol.PlayerAttr GetPlayer(long role_id)
    {
        if (mGangBattle == null)
            return null;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
            for (int j = 0; j < mGangBattle.participants[i].players.Count; ++j)
                if (mGangBattle.participants[i].players[j].player.role_id == role_id)
                {
                    return mGangBattle.participants[i].players[j].player;
                }

        return null;
    }

    public net_protocol.PBGangBattlePlayer GetBattlePlayer(long role_id)
    {
        if (mGangBattle == null)
            return null;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
            for (int j = 0; j < mGangBattle.participants[i].players.Count; ++j)
                if (mGangBattle.participants[i].players[j].player.role_id == role_id)
                {
                    return mGangBattle.participants[i].players[j];
                }

        return null;
    }

    /// <summary>
    /// Returns null for a gang id that is not in the battle.
    /// </summary>
    public net_protocol.PBGangBattleParticipant GetParticipant(long gang)
    {
        if (mGangBattle == null)
            return null;

        foreach (net_protocol.PBGangBattleParticipant p in mGangBattle.participants)
        {
            if (p.gang.gang_id == gang)
                return p;
        }

        return null;
    }

    private net_protocol.PBGangBattlePlayer GetLPAttr(long roleid)
    {
        if (mGangBattle == null)
            return null;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
        {
            net_protocol.PBGangBattleParticipant now_gang_attr = mGangBattle.participants[i];
            for (int j = 0; j < now_gang_attr.players.Count; ++j)
            {
                net_protocol.PBGangBattlePlayer p = now_gang_attr.players[j];
                if (p.player.role_id == roleid)
                    return p;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares the argument with role_id and returns the index of the participant holding it.
    /// After InitGangBattle's sort, 0 means the gang with the lower id.
    /// </summary>
    public int GetCamp(long sessionid)
    {
        if (mGangBattle == null)
            return -1;

        for (int i = 0; i < mGangBattle.participants.Count; ++i)
        {
            net_protocol.PBGangBattleParticipant now_gang_attr = mGangBattle.participants[i];
            for (int j = 0; j < now_gang_attr.players.Count; ++j)
            {
                net_protocol.PBGangBattlePlayer p = now_gang_attr.players[j];
                if (p.player.role_id == sessionid)
                    return i;
            }
        }

        return -1;
    }

    public long Life
    {
        get { return mLife; }
        set { mLife = value;}
    }

    public int WinType
    {
        get { return mWinType; }
        set { mWinType = value; }
    }

    public long OldLife
    {
        get { return mOldLife; }
        set { mOldLife = value; }
    }

    /// <summary>
    /// Remaining life as a fraction of the life captured by SetLife, so 300 of 1200 gives 0.25.
    /// With mOldLife at 0, the float division yields NaN or infinity instead of throwing.
    /// </summary>
    public float GetLifePer()
    {
        return ((float)mLife/(float)mOldLife);
    }

    public float GetOldLifePer()
    {
        return ((float)mOldLife/(float)mOldLife);
    }

    /// <summary>
    /// BeginTime and EndTime each read the clock separately, so the gap between them can differ
    /// from secs by the time between the two reads. For secs = 90, EndTime lands 90 seconds after
    /// the call.
    /// </summary>
    public void StartTime(long secs)
    {
        BeginTime = DateTime.UtcNow;
        EndTime = DateTime.UtcNow.AddSeconds(secs);
    }

    public string GetFreeTime()
    {
        // Only hours, minutes and seconds are shown, so days drop out. 3725 seconds left gives
        // 01:02:05, and 25 hours left shows as 01:00:00. After EndTime the parts print with minus
        // signs.
        TimeSpan ts = EndTime - DateTime.UtcNow;
        string ret = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);

        return ret;
    }

    /// <summary>
    /// Positive while time remains and negative once EndTime has passed.
    /// </summary>
    public double GetLeftTime()
    {
        return (EndTime-DateTime.UtcNow).TotalSeconds;
    }

    /// <summary>
    /// Camp 0 reads the A coordinates and camp 1 the B coordinates from the GangTower row for
    /// Client.GangMgr.GangID. Any other camp yields the origin.
    /// </summary>
    public Vector3 GetInitPos(int camp)
    {
        Int32 iInitX = 0;
        Int32 iInitY = 0;
        if (camp == 0)
        {
            iInitX = CDataMgr.GangTower.GetData<Int32>(Client.GangMgr.GangID, WDB_GangTower.A_Pos_X);
            iInitY = CDataMgr.GangTower.GetData<Int32>(Client.GangMgr.GangID, WDB_GangTower.A_Pos_Y);
        }
        else if (camp == 1)
        {
            iInitX = CDataMgr.GangTower.GetData<Int32>(Client.GangMgr.GangID, WDB_GangTower.B_Pos_X);
            iInitY = CDataMgr.GangTower.GetData<Int32>(Client.GangMgr.GangID, WDB_GangTower.B_Pos_Y);
        }

        return new Vector3(iInitX, iInitY, 0);
    }

    public void SetInitPos()
    {
        // The current position is saved as the city position only on entry from the city, and
        // before the client is moved.
        if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY)
            m_vCityPos = Client.ClientPos;
        // The client is placed at its camp's start point on city entry, or on PvP entry after a
        // win. Its existing z value is kept.
        if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY ||
            (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP && Client.GangMgr.WinType == (int)net_protocol.S2CGangBattlePvpEnd.ENUM_TYPE.ENUM_TYPE_WIN))
        {
            Vector3 pos = GetInitPos(Client.GangMgr.Camp);
            Client.ClientPos = new Vector3(pos.x, pos.y, Client.ClientPos.z);
        }
    }

    public void InitRange()
    {
        String sRange = null;
        if (Client.GangMgr.Camp == 0)
            sRange = CDataMgr.GangTower.GetData<String>(Client.GangMgr.GangID, WDB_GangTower.A_Range);
        else if (Client.GangMgr.Camp == 1)
            sRange = CDataMgr.GangTower.GetData<String>(Client.GangMgr.GangID, WDB_GangTower.B_Range);
        
        // Range strings hold two integers joined by 'T', so "12T34" becomes Range(12, 34).
        // NewRange is the camp's range and OldRange the Real_Range value. Camp must be 0 or 1;
        // otherwise sRange stays null and Split throws.
        String[] xy = sRange.Split('T');
        Int32 x = System.Convert.ToInt32(xy[0]);
        Int32 y = System.Convert.ToInt32(xy[1]);
        NewRange = new Range(x,y);

        sRange = CDataMgr.GangTower.GetData<String>(Client.GangMgr.GangID, WDB_GangTower.Real_Range);
        xy = sRange.Split('T');
        x = System.Convert.ToInt32(xy[0]);
        y = System.Convert.ToInt32(xy[1]);
        OldRange = new Range(x, y);
    }

    public void SetLife()
    {
        // The model only gates the update. Life is set when both the model and the local player's
        // battle record exist, and mLife and mOldLife start equal, so GetLifePer begins at 1.
        int id = Client.GetPlayerByProfession(Client.ClientRole.occupation);
        ModelPlayer model = CityControl.CreatePlayerModel(id);
        net_protocol.PBGangBattlePlayer player = Client.GangMgr.GetLPAttr(Client.ClientRole.role_id);

        if (model != null && player != null)
        {
            mLife = player.life;
            mOldLife = mLife;
        }
    }

    /// <summary>
    /// Resets only the per-battle fields. GangID, the timer, kill count, life, the room list and
    /// the award data keep their values.
    /// </summary>
    public void UnInit()
    {
        m_iCamp = -1;
        mWinType = -1;
        m_bRecieveCoolDown = false;
        mGangBattle = null;
        mPlayerInfos.Clear();
        BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE;
    }

    public void SetState(net_protocol.PlayerAttr player)
    {
        net_protocol.PBGangBattlePlayer bplayer = GetBattlePlayer(player.role_id);

        if (bplayer != null)
            bplayer.player.state = player.state;
    }

    public void SetPvpEnd(net_protocol.S2CGangBattlePvpEnd end)
    {
        bool find = false;
        net_protocol.PBGangBattlePlayer bplayer = GetBattlePlayer(Client.ClientRole.role_id);

        // When the local player is not in the stored battle, nothing is updated, the gang counts
        // included.
        if (bplayer == null)
            return;

        // The win list is searched first and the lose list only if the player was not found there.
        // The matching record's counts, life and kill count are copied onto the stored record.
        foreach (net_protocol.PBGangBattlePlayer p in end.win_player)
        {
            if (p.player.role_id == Client.ClientRole.role_id && bplayer != null)
            {
                bplayer.left_count = p.left_count;
                bplayer.life = p.life;
                bplayer.total_count = p.total_count;
                mKillCount = (int)p.kill_count;
                find = true;
                break;
            }
        }

        if (!find)
            foreach (net_protocol.PBGangBattlePlayer p in end.lose_player)
            {
                if (p.player.role_id == Client.ClientRole.role_id && bplayer != null)
                {
                    bplayer.left_count = p.left_count;
                    bplayer.life = p.life;
                    bplayer.total_count = p.total_count;
                    mKillCount = (int)p.kill_count;
                    find = true;
                    break;
                }
            }

        // Gang-level counts are applied for every gang listed, and unknown gang ids are skipped.
        foreach (net_protocol.PBGangBattlePlayerCount p in end.player_count.player_count)
        {
            net_protocol.PBGangBattleParticipant pp = GetParticipant(p.gang_id);
            if (pp != null)
            {
                pp.leftCount = p.left_count;
                pp.totalCount = p.total_count;
            }
        }
    }

    public List<net_protocol.PBRoomPlayer> RoomPlayerList
    {
        get { return mRoomPlayerList; }
        set { mRoomPlayerList = value; }
    }

    /// <summary>
    /// Linear search of the room list, independent of the stored battle; returns null when the role
    /// is absent.
    /// </summary>
    public net_protocol.PBRoomPlayer GetRoomPlayer(long roleid)
    {
        foreach (net_protocol.PBRoomPlayer p in mRoomPlayerList)
        {
            if(p.player.role_id == roleid)
                return p;
        }

        return null;
    }

    public string GetBattleStartTime()
    {
        // Returns the raw table string without parsing it.
        string time = CDataMgr.GangTower.GetData<String>(Client.GangMgr.GangID, WDB_GangTower.BattleTimeS);

        return time;
    }

    public bool RecieveAwardMsg
    {
        get { return m_bRecieveAwardMsg; }
        set { m_bRecieveAwardMsg = value; }
    }

    public bool ShowAwardUI
    {
        get { return m_bShowAwardUI; }
        set { m_bShowAwardUI = value; }
    }

    public net_protocol.S2CGangBattleAward GangBattleAward
    {
        get { return mGangBattleAward; }
        set { mGangBattleAward = value; }
    }

    /// <summary>
    /// Resets both award flags and drops the stored award message together.
    /// </summary>
    public void ClearAward()
    {
        m_bRecieveAwardMsg = false;
        m_bShowAwardUI = false;

        mGangBattleAward = null;
    }
}
