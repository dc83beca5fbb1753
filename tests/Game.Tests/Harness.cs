using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
    static int s_Users;

    public static int Port
    {
        get
        {
            if (s_Port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                new GameServer.GameService().Start(port);
                s_Port = port;
            }
            return s_Port;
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
}
