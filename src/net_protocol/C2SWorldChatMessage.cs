/*
 * Wraps one chat string as required field 1 of a protobuf-net message, written as length-prefixed
 * UTF-8.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SWorldChatMessage")]
  public partial class C2SWorldChatMessage : global::ProtoBuf.IExtensible
  {
    public C2SWorldChatMessage() {}
    
    private string _message;
    /// <summary>
    /// DataFormat.Default for a string means length-delimited bytes, so a five-character ASCII
    /// message costs one key byte, one length byte and five data bytes.
    /// </summary>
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
