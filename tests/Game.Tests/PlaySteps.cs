using System;
using System.Collections.Generic;
using net_protocol;
using Xunit;

/// <summary>
/// A second player for the play tests (the game's client is one per process): a connection of the
/// game's own network class to the server stand-in that logs in, enters the world and keeps what it
/// receives instead of handing it to the game.
/// </summary>
public class OtherPlayer : IDisposable
{
    /// <summary>Keeps each message the connection hands over (on Update), in order.</summary>
    class Inbox : GEM_NET_LIB.CClientHandleMessage
    {
        public readonly List<KeyValuePair<int, byte[]>> Received = new List<KeyValuePair<int, byte[]>>();

        public override void OnConnected()
        {
        }

        public override void HandleMessage(int opcode, byte[] body)
        {
            Received.Add(new KeyValuePair<int, byte[]>(opcode, body));
        }
    }

    readonly GEM_NET_LIB.CNetWorkGlobal m_Net = new GEM_NET_LIB.CNetWorkGlobal();
    readonly Inbox m_Inbox = new Inbox();
    public long RoleId;
    public string Name;

    public OtherPlayer()
    {
        m_Net.RegisterHandleMessageClient(m_Inbox);
        Assert.True(m_Net.Connect("127.0.0.1", (ushort)Harness.Port));
        string user = Harness.NewUser();
        Name = "O" + user;
        Send(NetOpcodes_C2SEnum.C2S_CREATE_USER, new C2SCreateUser { user_name = user, password = "pw" });
        Send(NetOpcodes_C2SEnum.C2S_CREATE_ROLE, new C2SCreateRole { role_name = Name, occupation = 1 });
        RoleId = Wait<S2CreateRoleResp>(NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP).role.role_id;
        Send(NetOpcodes_C2SEnum.C2S_ENTER, new C2SEnter { role_id = RoleId });
        Wait<S2CEnterResp>(NetOpcodes_S2CEnum.S2C_ENTER_RESP);
    }

    public void Send<T>(int c2s, T msg)
    {
        Assert.True(m_Net.SendNetMessage(c2s, msg));
    }

    /// <summary>A stage message to the others of its room, as the game's client sends it.</summary>
    public void Broadcast(int s2c, byte[] raw)
    {
        Assert.True(m_Net.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, s2c, raw));
    }

    /// <summary>A request without a body.</summary>
    public void SendEmpty(int c2s)
    {
        Assert.True(m_Net.SendNetEmptyMessage(c2s));
    }

    /// <summary>Takes the first message of this opcode received (waiting while the game client runs frames).</summary>
    public T Wait<T>(int s2c)
    {
        byte[] body = null;
        Assert.True(Harness.Pump(delegate
        {
            m_Net.Update();
            int i = m_Inbox.Received.FindIndex(delegate(KeyValuePair<int, byte[]> m) { return m.Key == s2c; });
            if (i >= 0)
            {
                body = m_Inbox.Received[i].Value;
                m_Inbox.Received.RemoveAt(i);
            }
            return body != null;
        }), "no message " + s2c);
        return ProtoBuf.Serializer.Deserialize<T>(new System.IO.MemoryStream(body));
    }

    public void Dispose()
    {
        m_Net.DisConnect();
    }
}
