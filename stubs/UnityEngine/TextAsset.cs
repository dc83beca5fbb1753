// Stand-in for the Unity engine's TextAsset: a text or binary file's content.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes;

        /// <summary>An empty asset (a placeholder when nothing provides the file).</summary>
        public TextAsset() { m_Bytes = new byte[0]; }

        /// <summary>The asset of a file's raw bytes (what a loader read from disk or a download).</summary>
        public TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

        public byte[] bytes { get { return m_Bytes; } }

        /// <summary>The bytes as UTF-8 text, without a byte order mark.</summary>
        public string text { get { return DecodeText(m_Bytes); } }

        public override string ToString() { return text; }

        internal static string DecodeText(byte[] data)
        {
            if (data == null)
                return string.Empty;
            int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, start, data.Length - start);
        }
    }
}
