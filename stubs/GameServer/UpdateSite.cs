// Stand-in for the game's update / server-list web site: serves the server list XML, the version and dependency lists, data.pkg (a zip of assets/Data) and blank placeholders for the music and bundle files, on 127.0.0.1.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Paths: /serverlist.xml, /pid.txt, /safeaccount; under /android/assetbundles/: version.assetbundle (one line per file,
    /// "name$md5$size", here data.pkg), bundleDepend.assetbundle (an empty &lt;Root/&gt;), data.pkg;
    /// any other file there (music, bundles) is a blank placeholder. The query string is ignored.
    /// </summary>
    public class UpdateSite
    {
        public const string BundleDir = "/android/assetbundles/";
        private const string Version = "1.0.0";

        private readonly int m_Port;
        private readonly int m_GamePort;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly byte[] m_DataPkg;

        public UpdateSite(string assets, int port, int gamePort)
        {
            m_Port = port;
            m_GamePort = gamePort;
            m_DataPkg = BuildDataPkg(Path.Combine(assets, "Data"));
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

        public string ServerListXml()
        {
            string site = "http://127.0.0.1:" + m_Port + "/";
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<root>\n"
                + "  <serverlist version=\"" + Version + "\" updateserver=\"" + site + "\" linkurl=\"" + site + "fullversion\">\n"
                + "    <server server_name=\"Local\" server_ID=\"1\" new=\"1\" game=\"127.0.0.1:" + m_GamePort + "\"/>\n"
                + "  </serverlist>\n"
                + "</root>\n";
        }

        public string VersionList()
        {
            return "data.pkg$" + Md5(m_DataPkg) + "$" + m_DataPkg.Length + "\n";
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
                return Encoding.UTF8.GetBytes("product_0 = diamond_60\n");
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
                byte[] body = Get(path);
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
