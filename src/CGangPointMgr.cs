/*
 * Tracks a gang-battle player's state and free-time window. CPlayInfo looks up the battle player
 * by session id and stores a begin time and an end time a given number of seconds later. CanBattle
 * combines the state with the time left to decide whether a challenge is allowed. Range holds a
 * left and a right bound.
 */
using System;
using net_protocol;
public class Range
{
    public int left;
    public int right;

    public Range(int _left, int _right)
    {
        left = _left;
        right = _right;
    }
}
public class CPlayInfo
{
    public System.Int64 SessionID;
    public PBGangBattlePlayer Player;
    public DateTime BeginTime;
    public DateTime EndTime;

    public CPlayInfo(System.Int64 seid, ENUM_PLAYER_STATE state, DateTime bt, int secs)
    {
        this.SessionID = seid;
        Player = Client.GangMgr.GetBattlePlayer(SessionID);
        BeginTime = bt;
        EndTime = BeginTime.AddSeconds(secs);
    }
    public void SetData(ENUM_PLAYER_STATE state, DateTime bt, int secs)
    {
        SetState(state);
        BeginTime = bt;
        EndTime = BeginTime.AddSeconds(secs);
    }
    /// 获取剩余免战时间
    public double GetFreeTime()
    {
        // Measured against DateTime.UtcNow, and negative once EndTime has passed.
        return (EndTime - DateTime.UtcNow).TotalSeconds;
    }
    //获取状态
    public ENUM_PLAYER_STATE GetState()
    {
        return (ENUM_PLAYER_STATE)Player.player.state;
    }
    public void SetState(ENUM_PLAYER_STATE state)
    {
        if (Player != null && Player.player != null )
            Player.player.state = (int)state;
    }
    //判断我是否可以挑战目标
    public bool CanBattle()
    {
        bool isCanBattle = false;
        // For the client's own role, normal state allows a battle, and the no-enemy or soul states
        // allow it only after the free time has run out. Any other player qualifies only in normal
        // state.
        if (Client.ClientRole.role_id == SessionID)
        {
            if(GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML)//if is my self must be normal state
            {
                isCanBattle = true;
            }
            else if (GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY || GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL)
            {
                if (GetFreeTime() <= 0)
                {
                    isCanBattle = true;
                }
            }
        }
        else
        {
            if(GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML)
            {
                isCanBattle = true;
            }
        }
        return isCanBattle;
    }
}
