using System.Collections.Generic;
using net_protocol;

/// <summary>
/// Client side of PvP: the room this client is in (type, name, master and ready flags, the seat
/// widgets), the counters (PvP, arena, wins, losses, prestige) and the arena records and awards.
/// The network dispatcher calls the Do* methods as the server's messages arrive; each updates the
/// state first and then raises its event for the PvP screens (PVPController subscribes them).
/// </summary>
public class PVP
{
    public delegate void OnPvpCountChanged(int count);
    public delegate void OnRoomList(int index, List<PBPvpRoom> rooms);
    public delegate void OnRoomCreated(int roomId);
    public delegate void OnRoomFastEntered(PBPvpRoom room, List<PBRoomPlayer> players);
    public delegate void OnRoomPlayers(List<PBRoomPlayer> players);
    public delegate void OnRoomOuted(long roleId, long masterId);
    public delegate void OnSeatMoved(long roleId, int seat);
    public delegate void OnPlayerReadyed(bool bReady, long roleId);
    public delegate void OnKickRole(long roleId);
    public delegate void OnPvpEnterZSZZ();
    public delegate void OnPvpQuitZSZZ();
    public delegate void OnPvpSuccessZSZZ(S2CRoomPvpMatchSuccess data);
    public delegate void OnArenaOpened(List<PBArenaPlayer> players);
    public delegate void OnArenaRecord(List<PBArenaRecord> records);
    public delegate void OnArenaEnded(S2CArenaEnded end);
    public delegate void OnArenaCountChanged(int count);
    public delegate void OnPvpAward(int type, long param1, int param2);

    public event OnPvpCountChanged PvpCountChanged;
    public event OnRoomList RoomList;
    public event OnRoomCreated RoomCreated;
    public event OnRoomFastEntered RoomFastEntered;
    public event OnRoomPlayers RoomPlayers;
    public event OnRoomOuted RoomOuted;
    public event OnSeatMoved SeatMoved;
    public event OnPlayerReadyed PlayerReadyed;
    public event OnKickRole KickRole;
    public event OnPvpEnterZSZZ PvpEnterZSZZ;
    public event OnPvpQuitZSZZ PvpQuitZSZZ;
    public event OnPvpSuccessZSZZ PvpSuccessZSZZ;
    public event OnArenaOpened ArenaOpened;
    public event OnArenaRecord ArenaRecord;
    public event OnArenaEnded ArenaEnded;
    public event OnArenaCountChanged ArenaCountChanged;
    public event OnPvpAward PvpAward;

    /// <summary>Room type: 1 a two-seat room, 2 a four-seat room.</summary>
    public int Type = 1;
    public string RoomName = string.Empty;
    public bool IsMaster = false;
    public bool IsReady = false;
    /// <summary>The seat widgets of the room screen, index = seat.</summary>
    public List<PVPRoomPlayer> Players = new List<PVPRoomPlayer>();

    public int PvpCount = 0;
    public int ArenaCount = 0;
    public int PvpWinCount = 0;
    public int PvpLostCount = 0;
    /// <summary>Prestige won in the last match; -1 while it has not arrived.</summary>
    public int Prestige = -1;
    /// <summary>Awards of the last arena match; null while they have not arrived.</summary>
    public List<PBAward> AsyncAwards = null;
    public List<PBArenaRecord> Records = null;

    /// <summary>
    /// Leaves the room: the seat list is emptied and this client is neither master nor ready.
    /// </summary>
    public void Clear()
    {
        Players.Clear();
        IsMaster = false;
        IsReady = false;
    }

    public void DoPvpCountChanged(int count)
    {
        PvpCount = count;
        if (PvpCountChanged != null)
            PvpCountChanged(count);
    }

    public void DoRoomList(int index, List<PBPvpRoom> rooms)
    {
        if (RoomList != null)
            RoomList(index, rooms);
    }

    /// <summary>The creator of a room is its master and is not ready.</summary>
    public void DoRoomCreated(int roomId)
    {
        IsMaster = true;
        IsReady = false;
        if (RoomCreated != null)
            RoomCreated(roomId);
    }

    /// <summary>Entering a room of size 2 makes it type 1, of size 4 type 2.</summary>
    public void DoRoomFastEntered(PBPvpRoom room, List<PBRoomPlayer> players)
    {
        IsMaster = false;
        IsReady = false;
        if (room != null)
        {
            if (room.size == 2)
                Type = 1;
            else if (room.size == 4)
                Type = 2;
        }
        if (RoomFastEntered != null)
            RoomFastEntered(room, players);
    }

    public void DoRoomPlayers(List<PBRoomPlayer> players)
    {
        if (RoomPlayers != null)
            RoomPlayers(players);
    }

    /// <summary>PVPRoom marks this client master when masterId is its role.</summary>
    public void DoRoomOuted(long roleId, long masterId)
    {
        if (RoomOuted != null)
            RoomOuted(roleId, masterId);
    }

    public void DoSeatMoved(long roleId, int seat)
    {
        if (SeatMoved != null)
            SeatMoved(roleId, seat);
    }

    /// <summary>PVPRoom keeps a ready change of this client's role in IsReady.</summary>
    public void DoPlayerReadyed(bool bReady, long roleId)
    {
        if (PlayerReadyed != null)
            PlayerReadyed(bReady, roleId);
    }

    public void DoKickRole(long roleId)
    {
        if (KickRole != null)
            KickRole(roleId);
    }

    public void DoPvpEnterZSZZ()
    {
        if (PvpEnterZSZZ != null)
            PvpEnterZSZZ();
    }

    public void DoPvpQuitZSZZ()
    {
        if (PvpQuitZSZZ != null)
            PvpQuitZSZZ();
    }

    public void DoPvpSuccessZSZZ(S2CRoomPvpMatchSuccess data)
    {
        if (PvpSuccessZSZZ != null)
            PvpSuccessZSZZ(data);
    }

    public void DoArenaOpened(List<PBArenaPlayer> players)
    {
        if (ArenaOpened != null)
            ArenaOpened(players);
    }

    public void DoArenaRecord(List<PBArenaRecord> records)
    {
        Records = records;
        if (ArenaRecord != null)
            ArenaRecord(records);
    }

    /// <summary>The awards are kept until the summary screen has shown them.</summary>
    public void DoArenaEnded(S2CArenaEnded end)
    {
        AsyncAwards = end.awards;
        if (ArenaEnded != null)
            ArenaEnded(end);
    }

    public void DoArenaCountChanged(int count)
    {
        ArenaCount = count;
        if (ArenaCountChanged != null)
            ArenaCountChanged(count);
    }

    public void DoPvpAward(int type, long param1, int param2)
    {
        if (PvpAward != null)
            PvpAward(type, param1, param2);
    }
}
