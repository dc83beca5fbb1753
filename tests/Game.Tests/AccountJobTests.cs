using System;
using System.Net;
using System.Net.Sockets;
using net_protocol;
using UnityEngine;
using Xunit;

public class AccountJobTests
{
    /// <summary>Runs the action with the handler on the client's event, taking it off again afterwards.</summary>
    static void With<T>(Action<T> add, Action<T> remove, T handler, Action body)
    {
        add(handler);
        try { body(); }
        finally { remove(handler); }
    }

    static string Register()
    {
        Harness.Connect();
        string user = Harness.NewUser();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendCreateUser(user, "secret01", 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
        return user;
    }

    /// <summary>The error code the client shows for the next failed request.</summary>
    static int NextError(Func<bool> send)
    {
        int code = 0;
        Client.OnServerError h = delegate(int c) { code = c; };
        With(x => Singleton<Client>.Instance.ServerError += x, x => Singleton<Client>.Instance.ServerError -= x, h, delegate
        {
            Assert.True(send());
            Assert.True(Harness.Pump(() => code != 0));
        });
        return code;
    }

    [Fact]
    public void J1_StartUpChecksThePackageAndTheUpdateSiteGivesTheGamesVersion()
    {
        string dataPath = PlayerLoop.DataPath;
        PlayerLoop.DataPath = System.IO.Path.GetDirectoryName(Harness.Assets);
        try
        {
            PluginTool plugin = new PluginTool();
            Assert.True(plugin.Init());
            // No packaged bundles: the start skips the copy and goes to the update check.
            Assert.False(plugin.HasDataFile("assetbundles"));
            Assert.True(plugin.HasFile("gameDefine.txt"));
        }
        finally
        {
            PlayerLoop.DataPath = dataPath;
        }

        ServerlistAnalyse list = ServerList();
        Assert.True(list.gameversion == GameVersion.AnalyseVersion("1.0.0"));
    }

    static ServerlistAnalyse ServerList()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int http = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new GameServer.UpdateSite(Harness.Assets, http, Harness.Port).Start();
        WWW w = new WWW("http://127.0.0.1:" + http + "/serverlist.xml");
        Assert.True(Harness.Pump(() => w.isDone));
        ServerlistAnalyse list = new ServerlistAnalyse();
        Assert.True(list.Analyse(w.bytes));
        return list;
    }

    [Fact]
    public void J2_TheServerListNamesTheGameServerAndItsAddressConnects()
    {
        ServerlistAnalyse list = ServerList();
        ServerNode server = (ServerNode)list.serverList[0];
        Assert.Equal("127.0.0.1:" + Harness.Port, server.serverIp);
        string[] ipPort = server.serverIp.Split(':');
        Client.NetWork.DisConnect();
        Assert.True(Client.NetWork.Connect(ipPort[0], ushort.Parse(ipPort[1])));
    }

    [Fact]
    public void J3_AWrongPasswordShowsItsTextAndGivesNoRoleList()
    {
        string user = Register();
        Harness.Connect();
        Client.RoleList = null;
        Assert.Equal(GameServer.GameService.ERR_WRONG_PASSWORD, NextError(() => CClientSendMessage.SendAuth(user, "wrong", 0)));
        Assert.False(string.IsNullOrEmpty(CDataMgr.GetText(GameServer.GameService.ERR_WRONG_PASSWORD)));
        Assert.Null(Client.RoleList);
        Assert.True(CClientSendMessage.SendAuth(user, "secret01", 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
    }

    [Fact]
    public void J4_RegisteringATakenAccountNameIsRefused()
    {
        string user = Register();
        Assert.Equal(GameServer.GameService.ERR_USER_EXISTS, NextError(() => CClientSendMessage.SendCreateUser(user, "other1", 0)));
    }

    [Fact]
    public void J5_BindingTheGuestAccountLetsItLogInUnderTheNewName()
    {
        Register();
        string passport = Harness.NewUser();
        bool bound = false;
        Client.OnBindSuccess h = delegate() { bound = true; };
        With(x => Singleton<Client>.Instance.BindSuccess += x, x => Singleton<Client>.Instance.BindSuccess -= x, h, delegate
        {
            Assert.True(CClientSendMessage.SendBindPassport(passport, "bound01", string.Empty));
            Assert.True(Harness.Pump(() => bound));
        });
        Assert.Equal(passport, CClientConfig.Instance.UserName);
        Harness.Connect();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendAuth(CClientConfig.Instance.UserName, CClientConfig.Instance.PassWord, 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
    }

    [Fact]
    public void J6_AChangedPasswordIsTheOneTheNextLogInTakes()
    {
        string user = Register();
        bool changed = false;
        Client.OnChangePwdSuccess h = delegate() { changed = true; };
        With(x => Singleton<Client>.Instance.ChangePwdSuccess += x, x => Singleton<Client>.Instance.ChangePwdSuccess -= x, h, delegate
        {
            Assert.True(CClientSendMessage.SendChangePassword("secret01", "secret02", Singleton<Client>.Instance.use_id));
            Assert.True(Harness.Pump(() => changed));
        });
        Harness.Connect();
        Assert.Equal(GameServer.GameService.ERR_WRONG_PASSWORD, NextError(() => CClientSendMessage.SendAuth(user, "secret01", 0)));
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendAuth(user, "secret02", 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
    }

    [Fact]
    public void J7_ARandomNameCreatesARoleAndTheSameNameIsThenTaken()
    {
        Register();
        string name = null;
        Client.OnGetRandomName h = delegate(string n) { name = n; };
        With(x => Singleton<Client>.Instance.GetRandomName += x, x => Singleton<Client>.Instance.GetRandomName -= x, h, delegate
        {
            Assert.True(CClientSendMessage.SendGetRandomName());
            Assert.True(Harness.Pump(() => name != null));
        });
        Assert.True(CClientSendMessage.SendCreateRole(1, name));
        Assert.True(Harness.Pump(() => Client.RoleList.Count == 1));
        Assert.Equal(name, Client.RoleList[0].role_name);
        Assert.Equal(GameServer.GameService.ERR_ROLE_NAME_TAKEN, NextError(() => CClientSendMessage.SendCreateRole(1, name)));
        Assert.Equal(GameServer.GameService.ERR_ROLE_NAME_EMPTY, NextError(() => CClientSendMessage.SendCreateRole(1, " ")));
    }

    [Fact]
    public void J8_EnteringWithACreatedRoleFillsTheClientRole()
    {
        PBRoleSummary role = Harness.EnterWorld();
        Assert.Equal(role.role_id, Client.ClientRole.role_id);
        Assert.Equal(role.role_name, Client.ClientRole.name);
    }

    [Fact]
    public void J9_QuittingTheGameLogsTheRoleOut()
    {
        Harness.EnterWorld();
        bool loggedOut = false;
        Client.OnLogout h = delegate() { loggedOut = true; };
        With(x => Singleton<Client>.Instance.Logout += x, x => Singleton<Client>.Instance.Logout -= x, h, delegate
        {
            Singleton<Client>.Instance.QuitGame();
            Assert.True(Harness.Pump(() => loggedOut));
        });
        Assert.Null(Client.RoleList);
    }

    [Fact]
    public void J10_APingSetsTheServerTimeAndASecondLoginTellsTheFirstClient()
    {
        string user = Register();
        long serverTime = 0;
        Client.OnPingTimeResp ping = delegate(long t, long s) { serverTime = s; };
        With(x => Singleton<Client>.Instance.PingTimeResp += x, x => Singleton<Client>.Instance.PingTimeResp -= x, ping, delegate
        {
            Assert.True(CClientSendMessage.SendPing());
            Assert.True(Harness.Pump(() => serverTime != 0));
        });
        Assert.True(Math.Abs((Singleton<Client>.Instance.Info.ServerTime.GetServerTime() - DateTime.UtcNow).TotalMinutes) < 1);

        bool elsewhere = false;
        Client.OnLoginInOtherPlace other = delegate() { elsewhere = true; };
        With(x => Singleton<Client>.Instance.LoginInOtherPlace += x, x => Singleton<Client>.Instance.LoginInOtherPlace -= x, other, delegate
        {
            // A second phone logs in to the same account.
            GEM_NET_LIB.CNetWorkGlobal second = new GEM_NET_LIB.CNetWorkGlobal();
            Assert.True(second.Connect("127.0.0.1", (ushort)Harness.Port));
            C2SAuth auth = new C2SAuth();
            auth.user_name = user;
            auth.password = "secret01";
            Assert.True(second.SendNetMessage(NetOpcodes_C2SEnum.C2S_AUTH, auth));
            Assert.True(Harness.Pump(() => elsewhere));
            second.DisConnect();
        });
        Assert.Null(Client.RoleList);
    }

    [Fact]
    public void J11_AnAccountDeletedInTheSdkClearsItsRolesOnTheServer()
    {
        Harness.EnterWorld();
        string user = CClientConfig.Instance.UserName;
        int platform = GameDefine.PingTaiType;
        // The game's own delete button (GmInfoController.OnClearRole, after its message box) asks the SDK
        // with U3dUnregister, which this SDK bridge (PlatformState) does not have on any platform, the
        // shipped 0 included: it stops at "call U3dUnregister Error!". The account is deleted on the SDK's
        // own account page, which tells the game; only platform 15 then clears the roles on the server.
        GameDefine.PingTaiType = 15;
        bool cleared = false;
        Client.OnClearRole h = delegate() { cleared = true; };
        try
        {
            With(x => Singleton<Client>.Instance.ClearRole += x, x => Singleton<Client>.Instance.ClearRole -= x, h, delegate
            {
                PlatformSdkMessageController.SharedInstance();
                JavaUnityAndroidBridge.sharedInstance().Unregister();
                Assert.True(Harness.Pump(() => cleared));
            });
        }
        finally
        {
            GameDefine.PingTaiType = platform;
        }
        Harness.Connect();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendAuth(user, "pw", 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
        Assert.Empty(Client.RoleList);
    }
}
