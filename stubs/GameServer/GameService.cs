// Stand-in for the game server's TCP side: sessions in the game's frame (length, opcode, protobuf-net body), a handler table filled per area, and relay of room broadcasts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using net_protocol;

namespace GameServer
{
    /// <summary>
    /// One connected client. Account and Role are set by the account part after a login and an
    /// enter; Scene names the place whose broadcasts this session receives (null: none).
    /// </summary>
    public class Session
    {
        private static int s_NextId;

        public readonly int Id = Interlocked.Increment(ref s_NextId);
        public readonly TcpClient Client;
        // The game server's port that the client connected to (the log tells the servers apart).
        public readonly int Port;
        public Account Account;
        public Role Role;
        public string Scene;

        private readonly NetworkStream m_Stream;

        public Session(TcpClient client)
        {
            Client = client;
            Port = ((IPEndPoint)client.Client.LocalEndPoint).Port;
            m_Stream = client.GetStream();
        }

        /// <summary>
        /// One frame: 4-byte little-endian length of what follows, 4-byte little-endian opcode,
        /// then the body. A write to a closed connection is dropped.
        /// </summary>
        public void SendFrame(int opcode, byte[] body)
        {
            byte[] frame = new byte[8 + body.Length];
            BitConverter.GetBytes(4 + body.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(opcode).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            try
            {
                lock (m_Stream)
                {
                    m_Stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
            }
        }

        public NetworkStream Stream { get { return m_Stream; } }
    }

    /// <summary>
    /// The game service. Each area registers its requests in its own file (RegisterAccount in
    /// GameService.Account.cs, and so on); a request nobody registered is logged and ignored.
    /// Handlers run one at a time under one lock, so the stored state needs no further locking.
    /// </summary>
    public partial class GameService
    {
        private readonly object m_Lock = new object();
        private readonly Dictionary<int, Action<Session, byte[]>> m_Handlers = new Dictionary<int, Action<Session, byte[]>>();
        private readonly List<Session> m_Sessions = new List<Session>();
        private TcpListener m_Listener;

        public GameService()
        {
            On<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, OnBroadcast);
            m_Handlers[NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST] = OnRoomBroadcast;
            RegisterAccount();
            RegisterPlay();
            RegisterGrowth();
            RegisterSocial();
        }

        partial void RegisterAccount();
        partial void RegisterPlay();
        partial void RegisterGrowth();
        partial void RegisterSocial();

        // What each area adds to a role's enter data, and sends right after the enter reply.
        partial void FillEnterPlay(Session session, S2CEnterData data);
        partial void FillEnterGrowth(Session session, S2CEnterData data);
        partial void FillEnterSocial(Session session, S2CEnterData data);
        partial void AfterEnterPlay(Session session);
        partial void AfterEnterGrowth(Session session);
        partial void AfterEnterSocial(Session session);

        protected void On<T>(int c2s, Action<Session, T> handle)
        {
            m_Handlers[c2s] = delegate(Session s, byte[] body) { handle(s, ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body))); };
        }

        protected void OnEmpty(int c2s, Action<Session> handle)
        {
            m_Handlers[c2s] = delegate(Session s, byte[] body) { handle(s); };
        }

        public void Send<T>(Session session, int s2c, T message)
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(stream, message);
            session.SendFrame(s2c, stream.ToArray());
        }

        public void SendEmpty(Session session, int s2c)
        {
            session.SendFrame(s2c, new byte[0]);
        }

        /// <summary>The sessions other than this one that are in the same scene with a role.</summary>
        public List<Session> Neighbours(Session session)
        {
            List<Session> list = new List<Session>();
            if (session.Scene == null)
            {
                return list;
            }
            foreach (Session other in m_Sessions)
            {
                if (other != session && other.Role != null && other.Scene == session.Scene)
                {
                    list.Add(other);
                }
            }
            return list;
        }

        public List<Session> Sessions { get { return m_Sessions; } }

        public void Start(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Session session = new Session(client);
                lock (m_Lock)
                {
                    m_Sessions.Add(session);
                }
                Log(session, "connected");
                Thread reader = new Thread(delegate() { Serve(session); });
                reader.IsBackground = true;
                reader.Start();
            }
        }

        private void Serve(Session session)
        {
            byte[] head = new byte[4];
            try
            {
                while (true)
                {
                    session.Stream.ReadExactly(head, 0, 4);
                    int length = BitConverter.ToInt32(head, 0);
                    if (length < 4)
                    {
                        break;
                    }
                    byte[] frame = new byte[length];
                    session.Stream.ReadExactly(frame, 0, length);
                    int opcode = BitConverter.ToInt32(frame, 0);
                    byte[] body = new byte[length - 4];
                    Array.Copy(frame, 4, body, 0, body.Length);
                    Dispatch(session, opcode, body);
                }
            }
            catch (Exception)
            {
            }
            lock (m_Lock)
            {
                // The others of its place see a role that went away leave.
                LeaveScene(session);
                m_Sessions.Remove(session);
            }
            session.Client.Close();
            Log(session, "disconnected");
        }

        private void Dispatch(Session session, int opcode, byte[] body)
        {
            lock (m_Lock)
            {
                Action<Session, byte[]> handle;
                if (!m_Handlers.TryGetValue(opcode, out handle))
                {
                    Log(session, "no answer for request " + opcode + " (" + body.Length + " bytes), ignored");
                    return;
                }
                try
                {
                    handle(session, body);
                }
                catch (Exception e)
                {
                    Log(session, "request " + opcode + " failed: " + e.Message);
                }
            }
        }

        /// <summary>C2SBroadcast: message_id is the s2c opcode, data its body.</summary>
        private void OnBroadcast(Session session, C2SBroadcast msg)
        {
            // A town walk's stop point is where the others see the role when they come.
            if (msg.message_id == NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY && session.Role != null)
            {
                session.Role.CityPosition = ProtoBuf.Serializer.Deserialize<S2CCityMoveNotify>(new MemoryStream(msg.data)).position;
            }
            // A battlefield walk's likewise, on the field (BattleEntry).
            if (msg.message_id == NetOpcodes_S2CEnum.S2C_GANG_BATTLE_MOVE_NOTIFY && session.Role != null && OnBattlefield(session))
            {
                BattleEntry(session.Role, session.Scene).player.cityPosition = ProtoBuf.Serializer.Deserialize<S2CGangBattleMoveNotify>(new MemoryStream(msg.data)).position;
            }
            foreach (Session other in Neighbours(session))
            {
                other.SendFrame(msg.message_id, msg.data);
            }
        }

        /// <summary>C2S_ROOM_BROADCAST: the body is the 4-byte s2c opcode and the raw bytes, for the members of the sender's stage.</summary>
        private void OnRoomBroadcast(Session session, byte[] body)
        {
            if (body.Length < 4)
            {
                return;
            }
            int s2c = BitConverter.ToInt32(body, 0);
            byte[] raw = new byte[body.Length - 4];
            Array.Copy(body, 4, raw, 0, raw.Length);
            // A town (the gang battlefield is one) is no stage: its walk stop reaches the town in the town's form, other stage messages no one.
            // A gang duel's fight is relayed to its room, whose duelists stand on the field.
            Room duel = RoomOf(session, KindPvp);
            if (duel == null && (InTown(session) || OnBattlefield(session)))
            {
                if (s2c == NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY)
                {
                    CityWalkStop(session, raw);
                }
                return;
            }
            foreach (Session other in duel != null ? duel.Members() : Neighbours(session))
            {
                if (other != session)
                {
                    other.SendFrame(s2c, raw);
                }
            }
        }

        public static void Log(Session session, string text)
        {
            Console.WriteLine("[game #" + session.Id + " :" + session.Port + "] " + text);
        }
    }
}
