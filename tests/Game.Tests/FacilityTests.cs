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
/// The facilities that the jobs call (F1-F6 of JOBS.md), each through the game's own classes as the
/// program joins them.
/// </summary>
public class FacilityTests
{
    /// <summary>
    /// F1: the tables that the update check loaded from data.pkg answer rows by id and cells by
    /// column name, absent ids and columns give nothing; the XML clip table and the texts of
    /// assets/InnerText.txt are read as the start does.
    /// </summary>
    [Fact]
    public void F1_TablesXmlAndTextsAnswerByIdAndName()
    {
        Assert.NotEqual(0, Harness.Port);

        Assert.Equal("The update failed.", CDataMgr.GetText(35));
        Assert.Null(CDataMgr.GetText(999999));

        WDBData players = CDataMgr.Players;
        Assert.Equal("Mage", players.GetData<string>(3, "Name"));
        Assert.Equal(500, players.GetData<int>(3, "Life"));
        Assert.True(players.HasIndex(1));
        Assert.Null(players.GetData(999999));
        Assert.Null(players.GetData(3, "NoSuchColumn"));
        Assert.Equal(0, players.GetData<int>(999999, "Life"));
        int col;
        Assert.False(players.GetFieldByName("NoSuchColumn", out col));
        Assert.Equal(-1, col);

        // The clip table of the battle loader: which emitters an action fires.
        Assert.True(CXmlDataMgr.XClipBullet.ClipNodes.ContainsKey("attack01"));
        Assert.Equal("301", CXmlDataMgr.XClipBullet.ClipNodes["attack01"].FirstChild.Attributes["id"].Value);

        // The texts shown before the tables load, as ClientInitController hands them over.
        byte[] inner = File.ReadAllBytes(Path.Combine(Harness.Assets, "InnerText.txt"));
        Singleton<InnerLocalization>.Instance.ChangedLanguage(inner);
        Assert.Equal("Starting the game, please wait...", InnerLocalization.Instance.GetLocalizationText("InitGameAndWaiting"));
        Assert.Equal("fallback", InnerLocalization.Instance.GetLocalizationText("NoSuchKey", "fallback"));
    }

    /// <summary>
    /// F2: a ping goes over the wire and its reply sets the client's server clock; a server-time
    /// reply gives the clock the server's time plus the time since, and China time adds the local
    /// zone's hours; a message serialized by CClientSendMessage reads back the same.
    /// </summary>
    [Fact]
    public void F2_ServerTimeFromRepliesAndSerialization()
    {
        Harness.Connect();
        long serverTime = 0;
        Client.OnPingTimeResp handler = delegate(long time, long server) { serverTime = server; };
        Singleton<Client>.Instance.PingTimeResp += handler;
        try
        {
            Assert.True(CClientSendMessage.SendPing());
            Assert.True(Harness.Pump(() => serverTime != 0));
        }
        finally
        {
            Singleton<Client>.Instance.PingTimeResp -= handler;
        }
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Assert.InRange(serverTime, now - 5000, now);
        Assert.InRange(Client.GetServerTimeMills(), now - 5000, now + 5000);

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

        PBVector3 pos = new PBVector3();
        pos.x = 1.5f;
        pos.y = -2f;
        S2CCityMoveNotify move = new S2CCityMoveNotify();
        move.role_id = 42;
        move.position = pos;
        byte[] bytes = CClientSendMessage.ToArray(move);
        S2CCityMoveNotify back = ProtoBuf.Serializer.Deserialize<S2CCityMoveNotify>(new MemoryStream(bytes));
        Assert.Equal(42, back.role_id);
        Assert.Equal(1.5f, back.position.x);
        Assert.Equal(-2f, back.position.y);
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
    /// F3: with the settings of gameDefine.txt pointed at an update site and a cache folder, the
    /// BundleManager of the start reads the server list, downloads the version list, the dependency
    /// list and data.pkg into the cache (the file's md5 is the one the version list names, and is
    /// recorded as the local md5); on the next check the cache is current and data.pkg is read back
    /// from the cache into the tables.
    /// </summary>
    [Fact]
    public void F3_BundleDownloadFillsTheCacheAndIsReadBack()
    {
        Harness.Connect();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int http = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new GameServer.UpdateSite(Harness.Assets, http, Harness.Port).Start();
        string cache = Path.Combine(Path.GetTempPath(), "facil-cache-" + Guid.NewGuid().ToString("N")) + "/";
        string shipped = File.ReadAllText(Path.Combine(Harness.Assets, "gameDefine.txt"));
        string define = shipped
            .Replace("http://127.0.0.1:8080/", "http://127.0.0.1:" + http + "/")
            .Replace("android_cache_path = cache/", "android_cache_path = " + cache);
        new GameDefine(define);
        Assert.Equal(cache, GameDefine.BUNDLE_LOCAL_CACHE_PATH);

        GameObject obj = new GameObject("BundleManagerObj");
        BundleManager bm = obj.AddComponent<BundleManager>();
        Singleton<Client>.Instance.BundleManager = bm;
        try
        {
            Assert.True(Harness.Pump(() => bm.Inited));
            int done = 0;
            bm.VerSionCheckAndUpdate(null, delegate() { done++; });
            Assert.True(Harness.Pump(() => done == 1));

            byte[] pkg = File.ReadAllBytes(cache + "data.pkg");
            string md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(pkg)).ToLowerInvariant();
            Assert.Equal(md5, bm.m_mCacheMd5["data.pkg"].Md5);
            Assert.Equal(md5, bm.m_mLocalCacheMd5["data.pkg"].MD5);
            Assert.True(File.Exists(cache + "version.assetbundle"));
            Assert.True(File.Exists(cache + "bundleDepend.assetbundle"));
            Assert.Equal("1.0.0", File.ReadAllText(cache + "ClientVersion.txt").Trim());
            Assert.StartsWith("http://", Singleton<DataLoader>.Instance.mWWWdata.url);

            bm.WriteToTheVersionTxt();
            Assert.Contains("data.pkg$" + md5 + "$", File.ReadAllText(cache + "version.txt"));

            bm.VerSionCheckAndUpdate(null, delegate() { done++; });
            Assert.True(Harness.Pump(() => done == 2));
            Assert.StartsWith("file://", Singleton<DataLoader>.Instance.mWWWdata.url);
            Assert.Equal("The update failed.", CDataMgr.GetText(35));
        }
        finally
        {
            // The shipped settings again, so no later start reaches this test's site and cache.
            new GameDefine(shipped);
            UnityEngine.Object.Destroy(obj);
            PlayerLoop.RunFrame(0.02f);
            Directory.Delete(cache, true);
        }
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
        obj.AddComponent<ClientDebugger>();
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
            if (peer != null)
            {
                peer.Close();
            }
            tool.Stop();
            UnityEngine.Object.Destroy(obj);
            PlayerLoop.RunFrame(0.02f);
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
