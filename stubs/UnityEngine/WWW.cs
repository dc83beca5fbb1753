// Stand-in for the Unity engine's WWW: loads file://, jar:file:// (from disk) and http(s):// (loopback only, via HttpClient) in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();

        readonly string m_Url;
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        AssetBundle m_AssetBundle;
        Texture2D m_Texture;

        public WWW(string url) : this(url, (WWWForm)null) { }

        /// <summary>With a form the request is a POST of the form's fields.</summary>
        public WWW(string url, WWWForm form)
        {
            m_Url = url ?? string.Empty;
            HttpContent content = form != null ? form.ToContent() : null;
            Task.Run(delegate { Load(m_Url, content); });
        }

        void Load(string url, HttpContent content)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                    url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    LoadHttp(url, content);
                }
                else
                {
                    string path = LocalPath(url);
                    if (File.Exists(path))
                        m_Bytes = File.ReadAllBytes(path);
                    else
                        m_Error = "Couldn't open file " + path;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                if (m_Error != null)
                    m_Bytes = new byte[0];
                m_Done = true;
            }
        }

        void LoadHttp(string url, HttpContent content)
        {
            Uri uri = new Uri(url);
            // The stand-in never leaves this machine: other hosts are not reachable.
            if (!uri.IsLoopback)
            {
                m_Error = "Cannot resolve destination host";
                return;
            }
            using (HttpResponseMessage resp = content != null
                ? s_Http.PostAsync(uri, content).GetAwaiter().GetResult()
                : s_Http.GetAsync(uri).GetAwaiter().GetResult())
            {
                byte[] body = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (resp.IsSuccessStatusCode)
                    m_Bytes = body;
                else
                    m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
        }

        // file:///a/b -> /a/b ; jar:file:///apk!/assets/x -> /apk/assets/x (the package folder on disk).
        static string LocalPath(string url)
        {
            string path = url;
            if (path.StartsWith("jar:", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(4);
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                path = path.Substring(7);
            int bang = path.IndexOf("!/", StringComparison.Ordinal);
            if (bang >= 0)
                path = path.Substring(0, bang) + "/" + path.Substring(bang + 2);
            // file:/// before an absolute path (file:////a/b) names the same /a/b
            while (path.StartsWith("//", StringComparison.Ordinal))
                path = path.Substring(1);
            // file:///C:/x on Windows
            if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                path = path.Substring(1);
            return path;
        }

        internal override bool KeepWaiting { get { return !m_Done; } }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }

        /// <summary>Null while loading or on success; the failure's message otherwise.</summary>
        public string error { get { return m_Done ? m_Error : null; } }

        public byte[] bytes { get { return m_Done ? m_Bytes : null; } }

        /// <summary>Number of bytes downloaded.</summary>
        public int size { get { byte[] b = bytes; return b != null ? b.Length : 0; } }

        public string text { get { return m_Done ? TextAsset.DecodeText(m_Bytes) : string.Empty; } }

        /// <summary>Images are not decoded: the texture is a blank placeholder.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D();
                    m_Texture.name = Path.GetFileNameWithoutExtension(m_Url);
                }
                return m_Texture;
            }
        }

        /// <summary>Sounds are not decoded: the clip is a blank placeholder named after the file.</summary>
        public AudioClip GetAudioClip(bool threeD)
        {
            AudioClip clip = new AudioClip();
            clip.name = Path.GetFileNameWithoutExtension(m_Url);
            return clip;
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return GetAudioClip(threeD); }

        const string ResourcesFolder = "Assets/Resources/";

        /// <summary>The downloaded file as a bundle (named after the file, knowing the asset under Assets/Resources/ it was built from); null on error.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null)
                    return null;
                if (m_AssetBundle == null)
                {
                    m_AssetBundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes);
                    m_AssetBundle.name = Path.GetFileNameWithoutExtension(m_Url);
                    string file = Uri.UnescapeDataString(m_Url);
                    int at = file.IndexOf(ResourcesFolder, StringComparison.Ordinal);
                    if (at >= 0)
                    {
                        file = file.Substring(at + ResourcesFolder.Length);
                        m_AssetBundle.resourcePath = file.Substring(0, file.Length - Path.GetExtension(file).Length);
                    }
                }
                return m_AssetBundle;
            }
        }

        public void Dispose() { }
    }
}
