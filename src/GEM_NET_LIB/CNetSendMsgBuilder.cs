using System.IO;

/// <summary>
/// Turns a protocol message into its protobuf-net bytes (CClientSendMessage names it without a namespace).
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
