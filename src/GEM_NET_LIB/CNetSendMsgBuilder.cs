using System.IO;

namespace GEM_NET_LIB
{
    /// <summary>
    /// Turns a protocol message into its protobuf-net bytes.
    /// </summary>
    public class CNetSendMsgBuilder
    {
        public MemoryStream Serialize<T>(T data)
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(stream, data);
            return stream;
        }
    }
}
