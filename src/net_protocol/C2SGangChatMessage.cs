/*
 * Wraps a single required message string at tag 1 for protobuf-net.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGangChatMessage")]
  public partial class C2SGangChatMessage : global::ProtoBuf.IExtensible
  {
    public C2SGangChatMessage() {}
    
    /// <summary>
    /// Sent as UTF-8, so the length prefix counts bytes, not characters. Two characters outside
    /// ASCII can need six bytes.
    /// </summary>
    private string _message;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
