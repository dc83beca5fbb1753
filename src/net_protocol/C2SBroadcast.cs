/*
 * Bundles a broadcast_type and a message_id with an opaque byte payload, serialized by
 * protobuf-net as tags 1, 2 and 3. All three are required, so each is written even at zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SBroadcast")]
  public partial class C2SBroadcast : global::ProtoBuf.IExtensible
  {
    public C2SBroadcast() {}
    
    private int _broadcast_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="broadcast_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int broadcast_type
    {
      get { return _broadcast_type; }
      set { _broadcast_type = value; }
    }
    private int _message_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="message_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int message_id
    {
      get { return _message_id; }
      set { _message_id = value; }
    }
    /// <summary>
    /// The setter keeps the caller's array reference without copying it, so changing the array
    /// after assignment changes what is serialized. On the wire it is length-prefixed raw bytes: a
    /// three-byte array goes out as 0x1A 0x03 followed by those bytes.
    /// </summary>
    private byte[] _data;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] data
    {
      get { return _data; }
      set { _data = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
