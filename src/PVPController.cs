/*
 * Connects the PVP scene to the network. In Awake it subscribes the hall, room, async-arena and
 * ZSZZ panels to the events on Client.Pvp, then picks which panels to show from the client state
 * the scene was entered from. OnDestroy removes the same handlers, so any subscription added in
 * Awake needs a matching removal there. Each frame it drives the shared Client update. While
 * enabled, it answers a network disconnect by opening the disconnect UI.
 */
using UnityEngine;
using net_protocol;

public class PVPController : MonoBehaviour
{
    /// <summary>
    /// m_PvpMain is the entry screen; the back, role-info, hall and async panels are switched on in
    /// its place when the previous client state was a PVP one.
    /// </summary>
    public GameObject m_PvpMain;
    public GameObject m_PvpBack;
    public GameObject m_PvpHall;
    public GameObject m_PvpRoleInfo;
    public GameObject m_PvpAsync;
    public PVPHall m_Hall;
    public PVPRoom m_Room;
    public PVPAsync m_Async;
    public ScreenEffect m_Effect;
    public PVPZSZZController mPvpZSZZ;

    void Awake()
    {
        // register notify
        Client.Pvp.PvpCountChanged += m_Hall.OnPvpCountChanged;
        Client.Pvp.RoomList += m_Hall.OnRoomList;
        Client.Pvp.RoomCreated += m_Room.OnRoomCreated;
        Client.Pvp.RoomFastEntered += m_Room.OnRoomFastEntered;
        Client.Pvp.RoomPlayers += m_Room.OnRoomPlayers;
        Client.Pvp.RoomOuted += m_Room.OnRoomOuted;
        Client.Pvp.SeatMoved += m_Room.OnSeatMoved;
        Client.Pvp.PlayerReadyed += m_Room.OnPlayerReadyed;
        Client.Pvp.KickRole += m_Room.OnKickRole;
        Client.Pvp.PvpEnterZSZZ += mPvpZSZZ.OnEnterPvpZSZZ;
        Client.Pvp.PvpQuitZSZZ += mPvpZSZZ.OnQuitZSZZ;
        Client.Pvp.PvpSuccessZSZZ += mPvpZSZZ.OnSuccessMatchZSZZ;

        Client.Pvp.ArenaOpened += m_Async.OnArenaOpened;
        Client.Pvp.ArenaRecord += m_Async.OnArenaRecord;
        Client.Pvp.ArenaEnded += m_Async.OnArenaEnded;
        Client.Pvp.ArenaCountChanged += m_Async.OnArenaCountChanged;


        // fade
        if (Singleton<Client>.Instance.LastState == EClientState.E_CS_Hall)
        {
            // Coming from the hall, only the entry screen is activated, and the screen effect is
            // applied with a null argument.
            m_PvpMain.SetActiveRecursively(true);
            m_Effect.Apply(null);
        }
        else if (Singleton<Client>.Instance.LastState == EClientState.E_CS_PVP)
        {
            // Coming from room-based PVP, the room-list view is shown directly, and a room list is
            // requested at once, which also resets the hall's refresh timer.
            m_PvpBack.SetActiveRecursively(true);
            m_PvpRoleInfo.SetActiveRecursively(true);
            m_PvpHall.SetActiveRecursively(true);
            m_PvpMain.SetActiveRecursively(false);
            m_Hall.ForceRequestRoomList();
        }
        else if (Singleton<Client>.Instance.LastState == EClientState.E_CS_PVPAsync)
        {
            // Coming from the async arena, the arena panel is shown instead and no request is
            // sent; any other previous state leaves the panels as they are in the scene.
            m_PvpBack.SetActiveRecursively(true);
            m_PvpRoleInfo.SetActiveRecursively(true);
            m_PvpAsync.SetActiveRecursively(true);
            m_PvpMain.SetActiveRecursively(false);
        }

        // Paired with the removal in OnDisable, not with the removals in OnDestroy.
        Singleton<Client>.Instance.NetDisconnect += this.CloseOnDisconnect;
    }

    void OnDestroy()
    {
        // unregister notify
        Client.Pvp.PvpCountChanged -= m_Hall.OnPvpCountChanged;
        Client.Pvp.RoomList -= m_Hall.OnRoomList;
        Client.Pvp.RoomCreated -= m_Room.OnRoomCreated;
        Client.Pvp.RoomFastEntered -= m_Room.OnRoomFastEntered;
        Client.Pvp.RoomPlayers -= m_Room.OnRoomPlayers;
        Client.Pvp.RoomOuted -= m_Room.OnRoomOuted;
        Client.Pvp.SeatMoved -= m_Room.OnSeatMoved;
        Client.Pvp.PlayerReadyed -= m_Room.OnPlayerReadyed;
        Client.Pvp.KickRole -= m_Room.OnKickRole;
        Client.Pvp.PvpEnterZSZZ -= mPvpZSZZ.OnEnterPvpZSZZ;
        Client.Pvp.PvpQuitZSZZ -= mPvpZSZZ.OnQuitZSZZ;
        Client.Pvp.PvpSuccessZSZZ -= mPvpZSZZ.OnSuccessMatchZSZZ;

        Client.Pvp.ArenaOpened -= m_Async.OnArenaOpened;
        Client.Pvp.ArenaRecord -= m_Async.OnArenaRecord;
        Client.Pvp.ArenaEnded -= m_Async.OnArenaEnded;
        Client.Pvp.ArenaCountChanged -= m_Async.OnArenaCountChanged;
    }

    void Start()
    {
        // Start runs after the Awake calls of the scene's objects, so the event handlers are
        // already attached when the scene-entry call is made.
        Client.DoEnterPVPUIScene();
    }

    void Update()
    {
        // The shared Client's per-frame processing is driven from here while this component is
        // enabled.
        Singleton<Client>.Instance.Update();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.NetDisconnect -= this.CloseOnDisconnect;
    }

    void CloseOnDisconnect()
    {
        // Opens the disconnect UI first, then releases assets that are no longer referenced.
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
}
