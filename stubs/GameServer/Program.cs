// Stand-in for the game server's start: reads the ports and the assets folder from the arguments and runs the TCP game service and the HTTP update site on 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// GameServer [--tcp 9000] [--http 8080] [--assets path/to/assets] [--servers 2]. Runs until killed;
    /// it never reads standard input, so it can run in the background beside the Player. Each further
    /// game server (its own accounts and roles) listens on the next TCP port; the server list names them all.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int tcpPort = 9000;
            int httpPort = 8080;
            string assets = null;
            int servers = 2;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--tcp": tcpPort = int.Parse(args[i + 1]); break;
                    case "--http": httpPort = int.Parse(args[i + 1]); break;
                    case "--assets": assets = args[i + 1]; break;
                    case "--servers": servers = int.Parse(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--tcp port] [--http port] [--assets dir] [--servers n]");
                        return 2;
                }
            }
            if (assets == null)
            {
                assets = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory);
            }
            if (assets == null || !Directory.Exists(assets))
            {
                Console.Error.WriteLine("assets folder not found; pass --assets");
                return 2;
            }

            GameService.DataDir = Path.Combine(assets, "Data");
            int[] ports = new int[servers];
            for (int i = 0; i < servers; i++) ports[i] = tcpPort + i;
            string tcp = "TCP " + tcpPort + (servers > 1 ? "-" + (tcpPort + servers - 1) : string.Empty);
            try
            {
                foreach (int port in ports) new GameService().Start(port);
                new UpdateSite(assets, httpPort, ports).Start();
            }
            catch (Exception e) when (e is System.Net.Sockets.SocketException || e is System.Net.HttpListenerException)
            {
                // A port that another program holds: say which ports and stop.
                Console.WriteLine("GameServer: cannot listen on 127.0.0.1 " + tcp + " and HTTP " + httpPort + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("GameServer: game on 127.0.0.1 " + tcp + ", http on 127.0.0.1:" + httpPort + ", assets " + Path.GetFullPath(assets));

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "assets");
                if (File.Exists(Path.Combine(candidate, "gameDefine.txt")))
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
