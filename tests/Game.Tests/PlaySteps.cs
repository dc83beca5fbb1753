using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using net_protocol;
using Xunit;

/// <summary>
/// A second player for the play tests (the game's client is one per process): a bare connection to
/// the server stand-in in the game's frame that logs in, enters the world and keeps what it receives.
/// </summary>
public class OtherPlayer : IDisposable
{
    readonly TcpClient m_Tcp = new TcpClient();
    readonly List<KeyValuePair<int, byte[]>> m_Received = new List<KeyValuePair<int, byte[]>>();
    public long RoleId;
    public string Name;

    public OtherPlayer()
    {
        m_Tcp.Connect("127.0.0.1", Harness.Port);
        Thread reader = new Thread(Read);
        reader.IsBackground = true;
        reader.Start();
        string user = Harness.NewUser();
        Name = "O" + user;
        Send(NetOpcodes_C2SEnum.C2S_CREATE_USER, new C2SCreateUser { user_name = user, password = "pw" });
        Send(NetOpcodes_C2SEnum.C2S_CREATE_ROLE, new C2SCreateRole { role_name = Name, occupation = 1 });
        RoleId = Wait<S2CreateRoleResp>(NetOpcodes_S2CEnum.S2C_CREATE_ROLE_RESP).role.role_id;
        Send(NetOpcodes_C2SEnum.C2S_ENTER, new C2SEnter { role_id = RoleId });
        Wait<S2CEnterResp>(NetOpcodes_S2CEnum.S2C_ENTER_RESP);
    }

    void Read()
    {
        try
        {
            NetworkStream stream = m_Tcp.GetStream();
            byte[] head = new byte[4];
            while (true)
            {
                stream.ReadExactly(head, 0, 4);
                byte[] frame = new byte[BitConverter.ToInt32(head, 0)];
                stream.ReadExactly(frame, 0, frame.Length);
                byte[] body = new byte[frame.Length - 4];
                Array.Copy(frame, 4, body, 0, body.Length);
                lock (m_Received)
                {
                    m_Received.Add(new KeyValuePair<int, byte[]>(BitConverter.ToInt32(frame, 0), body));
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public void Send<T>(int c2s, T msg)
    {
        MemoryStream body = new MemoryStream();
        ProtoBuf.Serializer.Serialize<T>(body, msg);
        byte[] bytes = body.ToArray();
        NetworkStream stream = m_Tcp.GetStream();
        stream.Write(BitConverter.GetBytes(4 + bytes.Length), 0, 4);
        stream.Write(BitConverter.GetBytes(c2s), 0, 4);
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>A request without a body (as SendNetEmptyMessage sends it).</summary>
    public void SendEmpty(int c2s)
    {
        NetworkStream stream = m_Tcp.GetStream();
        stream.Write(BitConverter.GetBytes(4), 0, 4);
        stream.Write(BitConverter.GetBytes(c2s), 0, 4);
    }

    /// <summary>Takes the first message of this opcode received (waiting while the game client runs frames).</summary>
    public T Wait<T>(int s2c)
    {
        byte[] body = null;
        Assert.True(Harness.Pump(delegate
        {
            lock (m_Received)
            {
                int i = m_Received.FindIndex(delegate(KeyValuePair<int, byte[]> m) { return m.Key == s2c; });
                if (i >= 0)
                {
                    body = m_Received[i].Value;
                    m_Received.RemoveAt(i);
                }
            }
            return body != null;
        }), "no message " + s2c);
        return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
    }

    public void Dispose()
    {
        m_Tcp.Close();
    }
}
