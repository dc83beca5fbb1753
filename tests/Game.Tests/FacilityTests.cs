using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the facilities that the jobs call (F2, F5 and F6 of JOBS.md; the jobs' tests go
/// through the tables and texts of F1 and the bundle cache of F3), through the game's own classes.
/// </summary>
public class FacilityTests
{
    /// <summary>
    /// F2: a server-time reply gives the clock the server's time plus the time since, and China
    /// time adds the local zone's hours.
    /// </summary>
    [Fact]
    public void F2_TheServerClockFollowsTheServerTimeReply()
    {
        // A server whose clock reads 2020-01-01 00:00 UTC.
        FServerTime clock = new FServerTime();
        long server2020 = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        S2CGetServerTimeResp resp = new S2CGetServerTimeResp();
        resp.client_time = DateTime.UtcNow.Ticks;
        resp.server_time = server2020;
        clock.HandleGetServerTimeResp(resp);
        Assert.InRange(clock.GetServerTimeTicks1970() / 10000, server2020, server2020 + 1000);
        Assert.InRange(clock.GetServerTime(), new DateTime(2020, 1, 1), new DateTime(2020, 1, 1, 0, 0, 1));
        TimeSpan zone = clock.GetServerTimeChina() - clock.GetServerTime();
        Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours, (int)Math.Round(zone.TotalHours));
    }

    /// <summary>
    /// F5: a skill level-up makes the server send the cooldowns; the level-up cup then counts down
    /// with the frames while the client is in the game, and a slot group counts its slots down
    /// from the server time.
    /// </summary>
    [Fact]
    public void F5_CooldownsCountDownWithFrames()
    {
        Harness.EnterWorld();
        // The first skill's next level needs role level 2.
        GrowthSteps.SetLevel(2);
        Assert.True(CClientSendMessage.SendSkillUpdate(201));
        Assert.True(Harness.Pump(() => Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up).NowML > 0));
        TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(SystemCD2.skill_lv_up);
        double full = cup.GetFullML();
        Assert.True(full >= GameServer.GameService.STR_CD);

        GameObject go = new GameObject("CDDisplay");
        go.AddComponent<UITexture>();
        SystemCDDisplay display = go.AddComponent<SystemCDDisplay>();
        display.cd_group_type = SystemCD2.skill_lv_up;
        for (int i = 0; i < 50; i++)
        {
            Singleton<Client>.Instance.Update();
            PlayerLoop.RunFrame(0.02f);
        }
        Assert.InRange(cup.NowML, full - 1.1, full - 0.9);
        UnityEngine.Object.Destroy(go);

        // Slot 0 started 10 s four seconds ago; slot 1 is free.
        SystemCDGroup group = new SystemCDGroup();
        group.Init("0:10," + (Client.GetServerTimeMills() - 4000) + ";0,0");
        EachTypeCDGroup equip;
        Assert.True(group.GetCDGroup(SystemCDGroup.equip_str, out equip));
        Assert.Single(equip.Tick);
        Assert.Single(equip.Free);
        PlayerLoop.RunFrame(0.5f);
        group.Update();
        CDSlot slot = (CDSlot)equip.Tick[0];
        Assert.InRange(slot.CDTime, 5.4f, 5.6f);
        group.DataChanged(SystemCDGroup.equip_str, 0, 0);
        Assert.Empty(equip.Tick);
        Assert.Equal(2, equip.Free.Count);
    }

    /// <summary>
    /// F6: the remote debugger takes its tool's announcement (sent here to 127.0.0.1), connects to
    /// the announced tool on this machine and answers the tool's requests in its own frames
    /// (length, action, BinaryFormatter body): a bundle dump is asked for and comes back.
    /// </summary>
    [Fact]
    public void F6_RemoteDebuggerAnswersTheToolThatAnnouncesItself()
    {
        TcpListener tool = new TcpListener(IPAddress.Loopback, 12345);
        tool.Start();
        GameObject obj = new GameObject("ClientDebugger");
        ClientDebugger debugger = obj.AddComponent<ClientDebugger>();
        Socket peer = null;
        try
        {
            PlayerLoop.RunFrame(0.02f);
            // The tool announces its address (the IPv4 address as a number) until the debugger calls.
            byte[] hello = Encoding.UTF8.GetBytes(BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0) + ":");
            using (UdpClient udp = new UdpClient())
            {
                DateTime end = DateTime.Now.AddSeconds(5);
                while (!tool.Pending() && DateTime.Now < end)
                {
                    udp.Send(hello, hello.Length, new IPEndPoint(IPAddress.Loopback, 54321));
                    Thread.Sleep(50);
                }
            }
            Assert.True(tool.Pending());
            peer = tool.AcceptSocket();
            Assert.True(IPAddress.IsLoopback(((IPEndPoint)peer.RemoteEndPoint).Address));
            peer.ReceiveTimeout = 5000;

            byte[] ask = new byte[] { 5, 0, 0, 0, (byte)ActionType.DumpBundle };
            peer.Send(ask);
            object answer = null;
            DateTime stop = DateTime.Now.AddSeconds(5);
            while (answer == null && DateTime.Now < stop)
            {
                PlayerLoop.RunFrame(0.02f);
                while (answer == null && peer.Available >= 4)
                {
                    byte[] head = ReadExactly(peer, 5);
                    int length = BitConverter.ToInt32(head, 0);
                    byte[] body = ReadExactly(peer, length - 5);
                    if ((ActionType)head[4] == ActionType.DumpBundle)
                    {
#pragma warning disable SYSLIB0011
                        answer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream(body));
#pragma warning restore SYSLIB0011
                    }
                }
            }
            Assert.IsType<System.Collections.Generic.List<RemoteDebugger.OI>>(answer);
        }
        finally
        {
            // The debugger's frames stop first, and what it queued is read before the tool's end closes
            // (a send into a closed end throws on the debugger's own thread).
            UnityEngine.Object.Destroy(obj);
            PlayerLoop.RunFrame(0.02f);
            System.Collections.Generic.Queue<byte[]> queue = (System.Collections.Generic.Queue<byte[]>)typeof(ClientDebugger)
                .GetField("_SendQueue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(debugger);
            for (DateTime end = DateTime.Now.AddSeconds(5); peer != null && (queue.Count > 0 || peer.Available > 0) && DateTime.Now < end; Thread.Sleep(50))
            {
                if (peer.Available > 0)
                {
                    peer.Receive(new byte[peer.Available]);
                }
            }
            if (peer != null)
            {
                peer.Close();
            }
            tool.Stop();
        }
    }

    static byte[] ReadExactly(Socket socket, int count)
    {
        byte[] buffer = new byte[count];
        int got = 0;
        while (got < count)
        {
            int n = socket.Receive(buffer, got, count - got, SocketFlags.None);
            Assert.True(n > 0);
            got += n;
        }
        return buffer;
    }
}
