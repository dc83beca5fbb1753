using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Threading;
using net_protocol;
using UnityEngine;
using Xunit;

// The client is one process-wide instance, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the server stand-in once in this process on a free loopback port, connects the game's
/// client to it and runs the client's frames until a condition holds.
/// </summary>
public static class Harness
{
    static int s_Port;

    /// <summary>The server stand-in of this process (a test may set a stored role's state that no request changes).</summary>
    public static GameServer.GameService Server;
    static int s_Users;

    /// <summary>
    /// The phone's Java side (the package's plug-in and the platform SDK's bridge), registered when
    /// the tests load, before anything creates PlatformCall or PluginTool, as the start does.
    /// </summary>
    [ModuleInitializer]
    internal static void RegisterJavaSide()
    {
        AndroidJavaObject.Register("PluginTool", () => new JavaPluginTool());
        AndroidJavaObject.Register("UnityAndroidBridge", () => new JavaUnityAndroidBridge());
    }

    internal static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>An update site for the game servers on these ports; its address.</summary>
    public static string Site(params int[] games)
    {
        int http = FreePort();
        new GameServer.UpdateSite(Assets, http, games).Start();
        return "http://127.0.0.1:" + http + "/";
    }

    static string s_Settings;

    /// <summary>The package's settings (gameDefine.txt) with this process's update site in place of port 8080's.</summary>
    public static string Settings { get { return Port > 0 ? s_Settings : null; } }

    /// <summary>The stored role of the client's role (a test may set what no request changes).</summary>
    public static GameServer.Role Stored { get { return Server.StoredRole(Client.ClientRole.role_id); } }

    /// <summary>
    /// The game port of the server stand-in. On first use it starts, with its update site, and the
    /// client reads the package's texts and loads data.pkg from the site into its tables as the
    /// start-up and its update check do.
    /// </summary>
    public static int Port
    {
        get
        {
            if (s_Port == 0)
            {
                int port = FreePort();
                Singleton<InnerLocalization>.Instance.ChangedLanguage(File.ReadAllBytes(Path.Combine(Assets, "InnerText.txt")));
                Server = new GameServer.GameService();
                Server.Start(port);
                string site = Site(port);
                s_Settings = File.ReadAllText(Path.Combine(Assets, "gameDefine.txt")).Replace("http://127.0.0.1:8080/", site);
                WWW data = new WWW(site + GameServer.UpdateSite.BundleDir.Substring(1) + "data.pkg");
                Assert.True(Pump(() => data.isDone));
                Singleton<DataLoader>.Instance.mWWWdata = data;
                Singleton<Client>.Instance.InitData();
                Singleton<CDataMgr>.Instance.InitText();
                Singleton<CClientConfig>.Instance.Init();
                // And the texts that ClientInitController loads before the tables (InnerText.txt).
                Singleton<InnerLocalization>.Instance.ChangedLanguage(File.ReadAllBytes(Path.Combine(Assets, "InnerText.txt")));
                s_Port = port;
            }
            return s_Port;
        }
    }

    static string SourceFile([CallerFilePath] string path = "")
    {
        return path;
    }

    /// <summary>The repository's assets folder (found from this file, wherever the build goes).</summary>
    public static string Assets
    {
        get
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "..", "assets"));
        }
    }

    /// <summary>A user name no other test has used.</summary>
    public static string NewUser()
    {
        return "user" + Interlocked.Increment(ref s_Users) + "_" + Environment.ProcessId;
    }

    /// <summary>Connects the game's client afresh, as the login screen does.</summary>
    public static void Connect()
    {
        // The login scene holds the music player that the client's settings talk to.
        if (BackMusic.Instance == null)
        {
            new GameObject("BackMusic").AddComponent<BackMusic>();
        }
        Client client = Singleton<Client>.Instance;
        client.Init();
        client.gameversion = GameVersion.AnalyseVersion("1.0.0");
        Client.NetWork.DisConnect();
        Assert.True(Client.NetWork.Connect("127.0.0.1", (ushort)Port));
        Pump(() => false, 0.1f);
    }

    /// <summary>Runs frames (network, engine) until done() holds or the time runs out.</summary>
    public static bool Pump(Func<bool> done, float seconds = 5f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            Singleton<Client>.Instance.Update();
            PlayerLoop.RunFrame(0.02f);
            if (done())
            {
                return true;
            }
            Thread.Sleep(5);
        }
        return done();
    }

    /// <summary>
    /// Registers a fresh account, creates a role and enters the world with it, as the login
    /// screens do; returns when the enter reply has been handled.
    /// </summary>
    public static PBRoleSummary EnterWorld()
    {
        Connect();
        string user = NewUser();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendCreateUser(user, "pw", 0));
        Assert.True(Pump(() => Client.RoleList != null));
        Assert.True(CClientSendMessage.SendCreateRole(1, "R" + user));
        Assert.True(Pump(() => Client.RoleList.Count == 1));
        PBRoleSummary role = Client.RoleList[0];
        bool entered = false;
        Client.OnEnterResp handler = delegate() { entered = true; };
        Singleton<Client>.Instance.EnterResp += handler;
        try
        {
            Assert.True(CClientSendMessage.SendEnter(role.role_id));
            Assert.True(Pump(() => entered));
        }
        finally
        {
            Singleton<Client>.Instance.EnterResp -= handler;
        }
        return role;
    }
}
