using System;
using net_protocol;
using Xunit;

/// <summary>
/// The shared steps of the gang, social and economy tests: a fresh role in the world, logging an
/// earlier role in again, a gang of one's own from the gang screen, notices, waiting for a
/// reply or a server error.
/// </summary>
public static class SocialSteps
{
    /// <summary>The server stand-in reads prices and achievements from the repository's tables, wherever the tests run.</summary>
    static SocialSteps()
    {
        GameServer.GameService.DataDir = System.IO.Path.Combine(Harness.Assets, "Data");
    }

    /// <summary>A new account and role in the world, with the client's role state made afresh as a new log-in's update check does.</summary>
    public static PBRoleSummary Enter()
    {
        Singleton<Client>.Instance.InitData();
        return Harness.EnterWorld();
    }

    /// <summary>Logs the account of an earlier role in again (its name is "R" + the account) and enters with it.</summary>
    public static void LogInAgain(PBRoleSummary role)
    {
        Harness.Connect();
        Client.RoleList = null;
        Assert.True(CClientSendMessage.SendAuth(role.role_name.Substring(1), "pw", 0));
        Until(() => Client.RoleList != null);
        Client.ClientRole = null;
        Assert.True(CClientSendMessage.SendEnter(role.role_id));
        Until(() => Client.ClientRole != null && Client.ClientRole.role_id == role.role_id);
    }

    /// <summary>In the town: the HUD's gang button, then a gang of a fresh name created on the gang screen; returns its home screen.</summary>
    public static UnityEngine.GameObject GangInTown()
    {
        SceneJobTests.Tap("MainUIPanel/BottomHorizontal/Gang");
        Until(() => PlayerStart.Commands.Find("GangEnter/BtnCreate") != null);
        SceneJobTests.Tap("GangEnter/BtnCreate");
        Assert.True(PlayerStart.Commands.Type("CreateGang/Name", "G" + Guid.NewGuid().ToString("N").Substring(0, 8)));
        SceneJobTests.Tap("CreateGang/OK");
        UnityEngine.GameObject home = null;
        Until(() => (home = PlayerStart.Commands.Find("GangUI/GangMain")) != null && Client.gangManager.Me != null);
        return home;
    }

    /// <summary>The leader disbands the gang from its home's More menu, confirmed twice: back to the gang screen's start.</summary>
    public static void Disband()
    {
        SceneJobTests.Tap("GangMain/More");
        Until(() => PlayerStart.Commands.Find("GangMain/Quit") != null);
        Assert.Equal("Disband", SceneJobTests.Text("GangMain/Quit/Label"));
        SceneJobTests.Tap("GangMain/Quit");
        SceneJobTests.Tap("GangMain/MessageBox(Clone)/OK");
        SceneJobTests.Tap("GangMain/MessageBox(Clone)/OK");
        Until(() => Client.gangManager.CurGang == null && PlayerStart.Commands.Find("GangEnter/BtnCreate") != null);
    }

    /// <summary>Waits for the centre notice to show the text.</summary>
    public static void Told(string text)
    {
        Until(() => SceneJobTests.Text("MainUIPanel/Tips/Text") == text);
    }

    public static void Until(Func<bool> done, float seconds = 5f)
    {
        Assert.True(Harness.Pump(done, seconds));
    }

    /// <summary>Runs send() and returns the error code that the server answers with (0: none within a second).</summary>
    public static int ErrorOf(Func<bool> send)
    {
        int code = 0;
        Client.OnServerError handler = delegate(int c) { code = c; };
        Singleton<Client>.Instance.ServerError += handler;
        try
        {
            Assert.True(send());
            Harness.Pump(() => code != 0, 1f);
        }
        finally
        {
            Singleton<Client>.Instance.ServerError -= handler;
        }
        return code;
    }
}
