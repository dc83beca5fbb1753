/*
 * Drives the game's start-up and account flows through the scene harness by tapping named UI
 * paths, typing into inputs and pumping frames until client or server state shows the result.
 * Small helpers wrap the login screen (connect, load LoginUI, wait for its controller), the login
 * and register pages, and the town's options screen. Tests share process-wide state: PlayerPrefs,
 * the GameDefine settings, the data path, the platform type and Client.RoleList. Tests that change
 * these settings put them back in finally blocks. Client.RoleList is nulled before a request that
 * answers with a role list, so a non-null list marks the new reply.
 */
using System;
using net_protocol;
using UnityEngine;
using Xunit;
using static SceneJobTests;

/// <summary>
/// Start-up and account jobs, each from the screen's own buttons as the start builds them: the login
/// screen (its server buttons, login page, role list) and the town's options screen.
/// </summary>
public class AccountJobTests
{
    /// <summary>Runs the action with the handler on the client's event, taking it off again afterwards.</summary>
    static void With<T>(Action<T> add, Action<T> remove, T handler, Action body)
    {
        // The handler goes on before the try so the finally can always take it off; if a failing
        // assertion skipped the removal, a handler holding a test's locals would stay on the
        // shared client's event for later tests.
        add(handler);
        try { body(); }
        finally { remove(handler); }
    }

    static ServerlistAnalyse ServerList(string site)
    {
        // WWW loads on a background task, so the test pumps frames until isDone before reading the
        // bytes.
        WWW w = new WWW(site + "serverlist.xml");
        Assert.True(Harness.Pump(() => w.isDone));
        ServerlistAnalyse list = new ServerlistAnalyse();
        // Analyse returns false for a list it cannot read, which stops the test here instead of
        // giving the screen an empty list.
        Assert.True(list.Analyse(w.bytes));
        return list;
    }

    /// <summary>The text the screen's centre notice shows.</summary>
    static string Tip()
    {
        // Reads the notice of the first UIViewController found, so only one such controller should
        // be present when this is called.
        return UnityEngine.Object.FindObjectOfType<UIViewController>().TipsCentre.tips.text;
    }

    static void Type(string path, string text)
    {
        // Type returns false when no input exists at the path, and the message names that path.
        Assert.True(PlayerStart.Commands.Type(path, text), "no input " + path);
    }

    /// <summary>The login screen as the start builds it, connected to the game server (the server the screen chose).</summary>
    static void OnLoginScreen(Action body)
    {
        SceneJobTests.InScenes(delegate
        {
            // Connecting before the scene loads gives the login screen a live connection to the
            // chosen server.
            Harness.Connect();
            Application.LoadLevel("LoginUI");
            // Waits until the loaded scene's LoginUIController exists, so the body's taps find the
            // screen's buttons.
            SceneJobTests.Loaded<LoginUIController>();
            body();
        });
    }

    /// <summary>The login page from the start-up screen's login button, filled in and sent.</summary>
    static void LogIn(string user, string password)
    {
        SceneJobTests.Tap("ClientInit/OldLogin");
        Type("LoginPage/UserName", user);
        Type("LoginPage/Password", password);
        // Without clearing the list, a list left over from an earlier login would satisfy the
        // caller's wait before this login's reply arrives.
        Client.RoleList = null;
        SceneJobTests.Tap("LoginPage/OK");
    }

    /// <summary>An account registered on the login page's register page (logged in with it).</summary>
    static string Register()
    {
        // A new name on each call keeps registrations from running into names already taken by
        // earlier tests.
        string user = Harness.NewUser();
        SceneJobTests.Tap("ClientInit/OldLogin");
        SceneJobTests.Tap("LoginPage/Register");
        Type("AccountUI/Account", user);
        Type("AccountUI/Password", "secret01");
        Type("AccountUI/PasswordAgain", "secret01");
        Client.RoleList = null;
        SceneJobTests.Tap("AccountUI/OK");
        // Registering also logs in, so the reply's role list marks success; callers continue as
        // that account.
        Assert.True(Harness.Pump(() => Client.RoleList != null));
        return user;
    }

    /// <summary>Opens a form of the town's options screen from its top-right button.</summary>
    static void Options(string form)
    {
        SceneJobTests.Tap("MainUIPanel/TopRight/Options");
        SceneJobTests.Tap("Options/Main/" + form);
    }

    [Fact]
    public void J1_TheStartUpChecksTheVersionCachesTheTablesAndOpensTheLoginPageAndTheNextStartReadsTheCache()
    {
        // A fresh phone: the package (its settings name the process's update site and a new cache) and no stored account.
        string package = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "package-" + Guid.NewGuid().ToString("N"));
        // The trailing slash matters because file names such as data.pkg are appended straight to
        // this path.
        string cache = package + "/cache/";
        System.IO.Directory.CreateDirectory(package + "/assets");
        // If the settings text has no exact "android_cache_path = cache/" entry, Replace changes
        // nothing and the cache would not be in the temporary package.
        System.IO.File.WriteAllText(package + "/assets/gameDefine.txt", Harness.Settings.Replace("android_cache_path = cache/", "android_cache_path = " + cache));
        System.IO.File.Copy(System.IO.Path.Combine(Harness.Assets, "InnerText.txt"), package + "/assets/InnerText.txt");
        // The data path and the stored account are saved here and restored in the finally, since
        // both outlive this test.
        string dataPath = PlayerLoop.DataPath, user = PlayerPrefs.GetString("arther_user");
        PlayerLoop.DataPath = package;
        PlayerPrefs.SetString("arther_user", "");
        try
        {
            SceneJobTests.InScenes(delegate
            {
                // The process's client set up first (the tests' frames run its Update, which the start-up runs after its Init).
                Harness.Connect();
                Application.LoadLevel("LoginUI");
                // The version check against the site's list, its bundles fetched, then the login page opens by itself.
                Assert.True(Harness.Pump(() => PlayerStart.Commands.Find("LoginPage/UserName") != null, 30f));
                Assert.Equal("1.0.0", Text("ClientInit/Version"));
                Assert.Equal("Log in", Text("ClientInit/OldLogin/Label"));
                Assert.True(System.IO.File.Exists(cache + "data.pkg"));
                // The next start-up (after a log-out) finds the cache current: the tables come from it.
                Application.LoadLevel("LoginUI");
                Assert.True(Harness.Pump(() => Singleton<DataLoader>.Instance.mWWWdata != null && Singleton<DataLoader>.Instance.mWWWdata.url.StartsWith("file://") && PlayerStart.Commands.Find("LoginPage/UserName") != null, 30f));
            }, false);
        }
        finally
        {
            PlayerLoop.DataPath = dataPath;
            PlayerPrefs.SetString("arther_user", user);
            // Re-reads the harness settings, replacing the settings loaded from the temporary
            // package during the start-up.
            new GameDefine(Harness.Settings);
            // Removes the whole temporary package, cache included, so nothing is left for later
            // runs.
            System.IO.Directory.Delete(package, true);
        }
    }

    [Fact]
    public void J2_TheFullServerListOpensFromTheLoginScreenAndAnotherServerConnects()
    {
        // A second game server on a free port gives the list a second reachable entry.
        int second = Harness.FreePort();
        new GameServer.GameService().Start(second);
        // The site serves a server list naming both ports; its address replaces the shipped update
        // site in the settings below.
        string site = Harness.Site(Harness.Port, second);
        string shipped = System.IO.File.ReadAllText(System.IO.Path.Combine(Harness.Assets, "gameDefine.txt"));
        int last = PlayerPrefs.GetInt("lastServerID");
        SceneJobTests.InScenes(delegate
        {
            // Back on the login screen after the start-up: its server list and bundle manager are there.
            new GameDefine(shipped.Replace("http://127.0.0.1:8080/", site));
            Singleton<Client>.Instance.ServerlistResult = ServerList(site);
            // The login screen expects the bundle manager that the start-up would have set; the
            // finally clears it again.
            ClientInitController.bundleManager = Singleton<Client>.Instance.BundleManager;
            // Server 1 is the harness's own port, which the assertion two steps on checks before
            // switching.
            PlayerPrefs.SetInt("lastServerID", 1);
            try
            {
                Application.LoadLevel("LoginUI");
                SceneJobTests.Loaded<LoginUIController>();
                Assert.True(Harness.Pump(() => CIpConfig.Port == Harness.Port && Client.NetWork.IsConnected()));
                SceneJobTests.Tap("LoginUI/MoreServer");
                // The "#2" suffix picks the second Server(Clone) entry, the server on the second
                // port.
                SceneJobTests.Tap("ServerViewUI(Clone)/Pages/ServerPage(Clone)/Servers/Server(Clone)#2");
                Assert.True(Harness.Pump(() => CIpConfig.Port == second && Client.NetWork.IsConnected()));
                // Choosing a server stores its id, so the next start begins on it.
                Assert.Equal(2, PlayerPrefs.GetInt("lastServerID"));
                Assert.Null(GameObject.Find("ServerViewUI(Clone)"));
            }
            finally
            {
                ClientInitController.bundleManager = null;
                new GameDefine(Harness.Settings);
                PlayerPrefs.SetInt("lastServerID", last);
            }
        });
    }

    [Fact]
    public void J3_AWrongPasswordShowsItsTextAndTheRightOneListsTheRoles()
    {
        OnLoginScreen(delegate
        {
            string user = Register();
            LogIn(user, "wrong01");
            Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(GameServer.GameService.ERR_WRONG_PASSWORD)));
            // A refused login sends no role list, so the list cleared by LogIn stays null.
            Assert.Null(Client.RoleList);
            LogIn(user, "secret01");
            Assert.True(Harness.Pump(() => Client.RoleList != null));
            // No role yet: the first slot offers to create one.
            Assert.True(Harness.Pump(() => GameObject.Find("StartGame") != null));
        });
    }

    [Fact]
    public void J4_RegisteringChecksThePasswordTwiceAndRefusesATakenName()
    {
        OnLoginScreen(delegate
        {
            string user = Register();
            SceneJobTests.Tap("ClientInit/OldLogin");
            SceneJobTests.Tap("LoginPage/Register");
            Type("AccountUI/Account", user);
            Type("AccountUI/Password", "secret01");
            // A mismatch is caught on the page before sending, which is why the next assertion
            // reads the tip without pumping.
            Type("AccountUI/PasswordAgain", "secret02");
            SceneJobTests.Tap("AccountUI/OK");
            Assert.Equal("The two passwords do not match.", Tip());
            Type("AccountUI/PasswordAgain", "secret01");
            SceneJobTests.Tap("AccountUI/OK");
            // The taken name is found by the server, so this check has to pump frames until its
            // reply arrives.
            Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(GameServer.GameService.ERR_USER_EXISTS)));
        });
    }

    [Fact]
    public void J5_TheSecurityPageBindsAnUnboundAccountOnceAndItLogsInUnderTheNewName()
    {
        // The platform type is global; the finally restores it even when the town's body fails.
        int platform = GameDefine.PingTaiType;
        try
        {
            SceneJobTests.InTown(delegate
            {
                // The options' account button is for platform 5 (and the app stores).
                GameDefine.PingTaiType = 5;
                Options("Account");
                SceneJobTests.Tap("Security/Bind");
                string passport = Harness.NewUser();
                Type("AccountUI/Account", passport);
                Type("AccountUI/Password", "bound01");
                Type("AccountUI/PasswordAgain", "bound01");
                SceneJobTests.Tap("AccountUI/OK");
                Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(EClientText.E_CT_3051)));
                // Uses the engine's object-to-bool conversion: a missing object counts as false,
                // so the register page must have closed.
                Assert.False(GameObject.Find("AccountUI"));
                Assert.Equal(passport, Text("Security/AccountName"));
                SceneJobTests.Tap("Security/Bind");
                // A second bind on an account that is now bound is refused with this text.
                Assert.Equal(CDataMgr.GetText(9037), Tip());
            });
        }
        finally
        {
            GameDefine.PingTaiType = platform;
        }
        Harness.Connect();
        Client.RoleList = null;
        // Logs in again, outside the town, with the name and password the client's config holds
        // after binding; one role in the reply shows the town's role stayed with the account.
        Assert.True(CClientSendMessage.SendAuth(CClientConfig.Instance.UserName, CClientConfig.Instance.PassWord, 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null && Client.RoleList.Count == 1));
    }

    [Fact]
    public void J6_AChangedPasswordIsTheOneTheNextLogInTakes()
    {
        OnLoginScreen(delegate
        {
            string user = Register();
            SceneJobTests.Tap("AccountLogin");
            SceneJobTests.Tap("LoginPage/ChangePassword");
            Type("PasswordUI/OldPassword", "secret01");
            Type("PasswordUI/NewPassword", "secret02");
            Type("PasswordUI/NewPasswordAgain", "secret02");
            SceneJobTests.Tap("PasswordUI/OK");
            Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(EClientText.E_CT_3056)));
            // The old password now fails with the server's wrong-password text.
            LogIn(user, "secret01");
            Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(GameServer.GameService.ERR_WRONG_PASSWORD)));
            LogIn(user, "secret02");
            Assert.True(Harness.Pump(() => Client.RoleList != null));
        });
    }

    [Fact]
    public void J7_ARandomNameCreatesARoleAndTheSameNameIsThenTaken()
    {
        OnLoginScreen(delegate
        {
            Register();
            SceneJobTests.Tap("StartGame");
            SceneJobTests.Tap("CreateRole/RandomName");
            // The random name is filled in later by the server's reply, so the test waits until
            // the label is not empty.
            Assert.True(Harness.Pump(() => Text("CreateRole/Name/Label").Length > 0));
            string chosen = Text("CreateRole/Name/Label");
            SceneJobTests.Tap("CreateRole/OK");
            Assert.True(Harness.Pump(() => Client.RoleList.Count == 1));
            Assert.Equal(chosen, Client.RoleList[0].role_name);
            Assert.Equal(chosen, Text("Roles/Role0/Name"));
            // The same name again, from another account's creation page.
            Register();
            // The new account has no role yet, so its first slot offers creation again.
            SceneJobTests.Tap("StartGame");
            Type("CreateRole/Name", chosen);
            SceneJobTests.Tap("CreateRole/OK");
            Assert.True(Harness.Pump(() => Tip() == CDataMgr.GetText(GameServer.GameService.ERR_ROLE_NAME_TAKEN)));
        });
    }

    [Fact]
    public void J8_ADeletedRoleLeavesTheListAndTheOtherEntersTheTown()
    {
        SceneJobTests.InScenes(delegate
        {
            Harness.Connect();
            Client.RoleList = null;
            // Builds the account and both roles through direct messages, skipping the pages; the
            // letter prefixes keep the two names apart.
            Assert.True(CClientSendMessage.SendCreateUser(Harness.NewUser(), "pw", 0));
            Assert.True(CClientSendMessage.SendCreateRole(1, "K" + Harness.NewUser()));
            Assert.True(CClientSendMessage.SendCreateRole(2, "D" + Harness.NewUser()));
            Assert.True(Harness.Pump(() => Client.RoleList != null && Client.RoleList.Count == 2));
            // The first role is the one kept, since the screen selects the last one for deletion.
            PBRoleSummary kept = Client.RoleList[0];
            Application.LoadLevel("LoginUI");
            SceneJobTests.Loaded<LoginUIController>();
            // The list chooses the last role; deleting it asks first.
            SceneJobTests.Tap("LoginUI/DeleteRole");
            SceneJobTests.Tap("LoginUI/MessageBox(Clone)/OK");
            Assert.True(Harness.Pump(() => Client.RoleList.Count == 1));
            Assert.Equal(kept.role_name, Text("Roles/Role0/Name"));
            SceneJobTests.Tap("Roles/Role0");
            SceneJobTests.Tap("EnterGame");
            // Entering the game loads the town, and the client's role must be the kept one.
            SceneJobTests.Loaded<CityControl>();
            Assert.Equal(kept.role_id, Client.ClientRole.role_id);
        });
    }

    [Fact]
    public void J9_SwitchingRoleGoesBackToTheRolesAndLoggingOutLeavesTheAccountsRoles()
    {
        SceneJobTests.InTown(delegate
        {
            // The phone's back key closes the screen shown last and asks whether to quit; Cancel stays.
            SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Quest");
            // The command's numeric output is not needed here.
            Assert.True(PlayerStart.Commands.Execute("back", out double none));
            Assert.True(Harness.Pump(() => GameObject.Find("GameHallUI/MessageBox(Clone)") != null && GameObject.Find("QuestUI") == null));
            SceneJobTests.Tap("GameHallUI/MessageBox(Clone)/Cancel");
            // Changing role leaves the town for the login screen, which then lists the account's
            // roles.
            Options("ChangeRole");
            SceneJobTests.Loaded<LoginUIController>();
            Assert.True(Harness.Pump(() => GameObject.Find("EnterGame") != null));
            SceneJobTests.Tap("EnterGame");
            Assert.True(Harness.Pump(() => CityControl.mSelf != null && GameObject.Find("MainUIPanel") != null));
            bool loggedOut = false;
            Client.OnLogout h = delegate() { loggedOut = true; };
            With(x => Singleton<Client>.Instance.Logout += x, x => Singleton<Client>.Instance.Logout -= x, h, delegate
            {
                Options("Logout");
                SceneJobTests.Tap("MainUIPanel/MessageBox(Clone)/OK");
                // The handler was taken off by With before the scene changes, so it does not stay
                // on the shared client.
                Assert.True(Harness.Pump(() => loggedOut));
            });
            SceneJobTests.Loaded<LoginUIController>();
            // After logging out no role list is held, unlike after a role change.
            Assert.Null(Client.RoleList);
        });
    }

    [Fact]
    public void J10_TheTownPingsByItselfAndASecondLoginShowsTheFirstTheNoticeWhoseOkGoesBackToTheLoginScreen()
    {
        SceneJobTests.InTown(delegate
        {
            long serverTime = 0;
            Client.OnPingTimeResp ping = delegate(long t, long s) { serverTime = s; };
            With(x => Singleton<Client>.Instance.PingTimeResp += x, x => Singleton<Client>.Instance.PingTimeResp -= x, ping, delegate
            {
                // The client's own ping, five seconds of frames after the last reply.
                Assert.True(Harness.Pump(() => serverTime != 0, 15f));
            });
            // The client's server time must stay within a minute of the real UTC time after the
            // ping reply.
            Assert.True(Math.Abs((Singleton<Client>.Instance.Info.ServerTime.GetServerTime() - DateTime.UtcNow).TotalMinutes) < 1);
            // A second phone logs in to the same account (the role's name is "R" and the account's).
            GEM_NET_LIB.CNetWorkGlobal second = new GEM_NET_LIB.CNetWorkGlobal();
            try
            {
                Assert.True(second.Connect("127.0.0.1", (ushort)Harness.Port));
                // Strips the role name's first letter to get the account name, then logs in with
                // it from a second connection.
                Assert.True(second.SendNetMessage(NetOpcodes_C2SEnum.C2S_AUTH, new C2SAuth { user_name = Client.ClientRole.name.Substring(1), password = "pw" }));
                // The first client's log-out notice has to be confirmed before it returns to the
                // login screen.
                GrowthSteps.Confirm(CDataMgr.GetText(EClientText.E_CT_10011));
                SceneJobTests.Loaded<LoginUIController>();
            }
            finally
            {
                // Disconnecting in the finally keeps the second connection from outliving a failed
                // assertion.
                second.DisConnect();
            }
        });
    }

    [Fact]
    public void J11_DeletingTheSdkAccountFromTheOptionsClearsItsRolesOnPlatform15()
    {
        int platform = GameDefine.PingTaiType;
        try
        {
            SceneJobTests.InTown(delegate
            {
                // Platform 15 is set inside the town so the options screen shows its
                // account-deletion entry.
                GameDefine.PingTaiType = 15;
                // The platform's sign-in (ClientInitController.SendAuth on platform 15) signed this phone's SDK account in.
                PlatformSdkMessageController.SharedInstance();
                // Calls the platform's sign-in so the SDK account is signed in, as the platform's
                // own start would do.
                Assert.True(Singleton<PlatformCall>.Instance.Call("U3dLogin"));
                bool cleared = false;
                Client.OnClearRole h = delegate() { cleared = true; };
                With(x => Singleton<Client>.Instance.ClearRole += x, x => Singleton<Client>.Instance.ClearRole -= x, h, delegate
                {
                    SceneJobTests.Tap("MainUIPanel/TopRight/Options");
                    SceneJobTests.Tap("Options/Main/GmInfo/DeleteAccount");
                    SceneJobTests.Tap("GmInfo/MessageBox(Clone)/OK");
                    // The client's clear-role event marks that the deletion reply arrived.
                    Assert.True(Harness.Pump(() => cleared));
                });
                // Back on the login screen, whose role list waits for the next login.
                SceneJobTests.Loaded<LoginUIController>();
                Assert.Null(Client.RoleList);
                Assert.Null(GameObject.Find("EnterGame"));
            });
        }
        finally
        {
            GameDefine.PingTaiType = platform;
        }
        Harness.Connect();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendAuth(CClientConfig.Instance.UserName, CClientConfig.Instance.PassWord, 0));
        Assert.True(Harness.Pump(() => Client.RoleList != null));
        // Logging in again afterwards returns an empty role list: the account's roles are gone on
        // the server.
        Assert.Empty(Client.RoleList);
    }

    [Fact]
    public void J79_TheOptionsKeepMuteAndVolumeForTheNextStartChooseALanguageAndShowTheSitesUpdateNotes()
    {
        try
        {
            SceneJobTests.InTown(delegate
            {
                Options("System");
                SceneJobTests.Tap("SystemSetting/Mute");
                // A volume of 0 together with mute is the case whose stored value has to be
                // adjusted on save.
                Type("SystemSetting/Volume/Bar", "0");
                SceneJobTests.Tap("SystemSetting/Language");
                SceneJobTests.Tap("SystemSetting/Language/English");
                Assert.Equal("English", Localization.instance.currentLanguage);
                Assert.Equal("English", Text("SystemSetting/Language/Label"));
                SceneJobTests.Tap("SystemSetting/Back");
                SceneJobTests.Tap("Options/Main/UpdateInfo");
                // The notes come from the update site.
                Assert.True(Harness.Pump(() => (Text("UpdateInfo/Info") ?? "").StartsWith("Version 1.0.0")));
                // Closed, the options have saved the settings that the next start reads: a silenced volume is kept
                // as nearly silent, since a stored 0 reads as "never set".
                SceneJobTests.Tap("Options/Close");
                // A fresh SystemConfig reads the stored PlayerPrefs, just as the next start would.
                SystemConfig next = new SystemConfig();
                next.Init();
                Assert.True(next.Mute);
                // A stored 0 would read as "never set", so a silenced volume is saved as 0.001.
                Assert.Equal(0.001f, next.Volume);
            });
        }
        finally
        {
            // Restores sound settings and reloads the live client's config so later tests do not
            // start muted or silent.
            PlayerPrefs.SetInt("Mute", 0);
            PlayerPrefs.SetFloat("Volume", 1f);
            Singleton<Client>.Instance.systemConfig.Init();
        }
    }
}
