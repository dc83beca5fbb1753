// Stand-in for the game's update / server-list web site: serves the server list XML (both game servers), the update notes, the version and dependency lists, data.pkg (a zip of assets/Data) and blank placeholders for the music and bundle files, on 127.0.0.1.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Paths: /serverlist.xml, /updateinfo.txt, /pid.txt, /safeaccount; under /android/assetbundles/: version.assetbundle (one line per file,
    /// "name$md5$size", here data.pkg and the art bundles that the tables name), bundleDepend.assetbundle (an empty &lt;Root/&gt;), data.pkg;
    /// any other file there (music, bundles) is a blank placeholder. The query string is ignored.
    /// </summary>
    public class UpdateSite
    {
        public const string BundleDir = "/android/assetbundles/";
        private const string Version = "1.0.0";

        private readonly int m_Port;
        private readonly int[] m_GamePorts;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly byte[] m_DataPkg;
        private readonly string[] m_Art;

        /// <summary>The site of the game servers on gamePorts (server IDs 1, 2, ... in that order).</summary>
        public UpdateSite(string assets, int port, params int[] gamePorts)
        {
            m_Port = port;
            m_GamePorts = gamePorts;
            m_DataPkg = BuildDataPkg(Path.Combine(assets, "Data"));
            m_Art = ArtBundles(Path.Combine(assets, "Data"));
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_Listener.Start();
            Thread loop = new Thread(Loop);
            loop.IsBackground = true;
            loop.Start();
        }

        /// <summary>
        /// data.pkg is a zip of every file under assets/Data, named "Data/..." as DataLoader looks
        /// them up. Entries are sorted and dated alike, so the same files give the same bytes (and
        /// md5) on every run.
        /// </summary>
        public static byte[] BuildDataPkg(string dataDir)
        {
            MemoryStream stream = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                if (Directory.Exists(dataDir))
                {
                    string[] files = Directory.GetFiles(dataDir, "*", SearchOption.AllDirectories);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        string name = "Data/" + Path.GetRelativePath(dataDir, file).Replace('\\', '/');
                        ZipArchiveEntry entry = zip.CreateEntry(name, CompressionLevel.Optimal);
                        entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                        using (Stream output = entry.Open())
                        {
                            byte[] bytes = File.ReadAllBytes(file);
                            output.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            return stream.ToArray();
        }

        /// <summary>The server list: each game server as recommended ("new" 1), and where the update notes are.</summary>
        public string ServerListXml()
        {
            string site = "http://127.0.0.1:" + m_Port + "/";
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root>\n");
            xml.Append("  <serverlist version=\"" + Version + "\" updateserver=\"" + site + "\" linkurl=\"" + site + "fullversion\" urllist=\"" + site + "urllist.txt\" updateinfourl=\"" + site + "updateinfo.txt\">\n");
            for (int i = 0; i < m_GamePorts.Length; i++)
            {
                xml.Append("    <server server_name=\"Local " + (i + 1) + "\" server_ID=\"" + (i + 1) + "\" new=\"1\" game=\"127.0.0.1:" + m_GamePorts[i] + "\"/>\n");
            }
            return xml.Append("  </serverlist>\n</root>\n").ToString();
        }

        /// <summary>
        /// The art bundles that the tables name, as the client asks for them: the maps of the town,
        /// gang battle and soul city tables ("Assets/Resources/&lt;BackGround&gt;.prefab") and the sprite
        /// clips of the town's NPCs, triggers, companions and their forms ("Assets/Resources/&lt;clip&gt;.asset"). The
        /// site serves each as a blank placeholder (no contents): the art is not here.
        /// </summary>
        private static string[] ArtBundles(string dataDir)
        {
            string[][] named = new string[][]
            {
                new string[] { ".prefab", "City.txt", "BackGround" },
                new string[] { ".prefab", "GangTower.txt", "BackGround" },
                new string[] { ".prefab", "Soul_City.txt", "BackGround" },
                new string[] { ".prefab", "GameScene.txt", "Map" },
                new string[] { ".asset", "NPC.txt", "Aim_1", "Aim_2" },
                new string[] { ".asset", "CityTrigger.txt", "Effect" },
                new string[] { ".asset", "Fairys.txt", "Stand", "Run" },
                new string[] { ".asset", "Numen.txt", "Prefab" },
                new string[] { ".asset", "Equip.txt", "Model" },
                new string[] { ".asset", "Actor.txt", "Stand", "Run", "Win", "Swim", "Enter", "Interim", "Ready", "Intermission", "Walk", "Flash", "Fast", "Dead", "Fly", "Wound", "Attack_01", "Attack_02", "Attack_03", "Attack_04", "Cast_01", "Cast_02", "Cast_03", "Cast_04", "Cast_05", "Cast_06", "Cast_07", "Cast_08", "Cast_09" },
            };
            System.Collections.Generic.List<string> bundles = new System.Collections.Generic.List<string>();
            foreach (string[] n in named)
            {
                string file = Path.Combine(dataDir, n[1]);
                string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
                for (int c = 2; c < n.Length && lines.Length > 0; c++)
                {
                    int column = Array.IndexOf(lines[0].Split('\t'), n[c]);
                    for (int i = 2; column >= 0 && i < lines.Length; i++)
                    {
                        string[] cells = lines[i].Split('\t');
                        string art = column < cells.Length ? cells[column].Trim() : string.Empty;
                        string bundle = "Assets/Resources/" + art + n[0];
                        if (art.Length > 0 && art != "0" && !bundles.Contains(bundle))
                        {
                            bundles.Add(bundle);
                        }
                    }
                }
            }
            // And the one the code names: the battle's ready text clip (ReadyEffect.m_effectName), which the loading screen fetches.
            bundles.Add("Assets/Resources/Effects/UI/fx_ui_ready.asset");
            // And the hero preview's stand clip and default gear of each class (RoleAvatar).
            foreach (string c in new string[] { "ZS", "YX", "FS" })
            {
                bundles.Add("Assets/Resources/Animations/Player/" + c + "/" + c + "_stand.asset");
                bundles.Add("Assets/Resources/Equip/" + c + "/" + c + "_Weapon_T01.asset");
                bundles.Add("Assets/Resources/Equip/" + c + "/" + c + "_Body_T01.asset");
            }
            return bundles.ToArray();
        }

        public string VersionList()
        {
            StringBuilder list = new StringBuilder("data.pkg$" + Md5(m_DataPkg) + "$" + m_DataPkg.Length + "\n");
            foreach (string art in m_Art)
            {
                list.Append(art + "$" + Md5(new byte[0]) + "$0\n");
            }
            return list.ToString();
        }

        private static string Md5(byte[] bytes)
        {
            return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)).ToLowerInvariant();
        }

        /// <summary>The body for a path, or null when the site has no such file.</summary>
        public byte[] Get(string path)
        {
            if (path == "/serverlist.xml")
            {
                return Encoding.UTF8.GetBytes(ServerListXml());
            }
            if (path == "/pid.txt")
            {
                // The store's product list (CustomPayDownload reads it as key = value lines).
                return Encoding.UTF8.GetBytes("product_0 = diamond_60\nmoney_0 = 6\nredcount_0 = 60\n");
            }
            if (path == "/updateinfo.txt")
            {
                // The update notes of the site's version (the options screen's update notes show them) and the gift codes it gives out.
                return Encoding.UTF8.GetBytes("Version " + Version + ": " + m_GamePorts.Length + " servers, " + m_Art.Length + " art bundles and the data tables. Gift code: " + string.Join(", ", GameService.GiftCodes) + "\n");
            }
            if (path == "/urllist.txt")
            {
                // The pages the game opens by name (GameDefine.InitTheUrls drops the first character, the byte order mark).
                return Encoding.UTF8.GetBytes("\uFEFF# name = address\nVipUrl = http://127.0.0.1:" + m_Port + "/gm\n");
            }
            if (path == "/gm")
            {
                // The customer service page that the GM button opens in its web view.
                return Encoding.UTF8.GetBytes("<html><body>Customer service</body></html>\n");
            }
            if (path == "/cash")
            {
                // The recharge page of the VIP screen: no payment is taken here.
                return Encoding.UTF8.GetBytes("<html><body>Recharge is not available.</body></html>\n");
            }
            if (path == "/safeaccount")
            {
                // The account security page that the security screen opens in its web view.
                return Encoding.UTF8.GetBytes("<html><body>Account security</body></html>\n");
            }
            if (!path.StartsWith(BundleDir, StringComparison.Ordinal))
            {
                return null;
            }
            string name = path.Substring(BundleDir.Length);
            switch (name)
            {
                case "version.assetbundle": return Encoding.UTF8.GetBytes(VersionList());
                case "bundleDepend.assetbundle": return Encoding.UTF8.GetBytes("<Root/>");
                case "data.pkg": return m_DataPkg;
                default: return new byte[0];
            }
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                // The gift code page answers from the game service's codes (user and code in the query).
                byte[] body = path == "/activecode" ? Encoding.UTF8.GetBytes(GameService.RedeemCode(context.Request.QueryString["user"], context.Request.QueryString["code"])) : Get(path);
                try
                {
                    if (body == null)
                    {
                        Console.WriteLine("[http] " + path + ": not found");
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                        continue;
                    }
                    Console.WriteLine("[http] " + path + ": " + body.Length + " bytes");
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
