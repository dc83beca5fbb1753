/*
 * Defines a protobuf-net message from the client carrying chat text and a receiving role id. Once
 * both properties are set and the object is passed to the serializer, field 1 is written as a
 * length-prefixed UTF-8 string and field 2 as a varint.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPrivateChatMessage")]
  public partial class C2SPrivateChatMessage : global::ProtoBuf.IExtensible
  {
    public C2SPrivateChatMessage() {}
    
    private string _message;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    private long _receive_role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="receive_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long receive_role_id
    {
      get { return _receive_role_id; }
      set { _receive_role_id = value; }
    }
    /// <summary>
    /// Stores fields read from the wire that this contract does not declare, so they survive
    /// re-serialization; protobuf-net creates it only when asked with createIfMissing true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
