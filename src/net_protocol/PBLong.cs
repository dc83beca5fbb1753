/*
 * Wraps a single 64-bit integer as a protobuf message so a bare long can travel where a message is
 * expected. Tag 1 is marked required, so it is written even when it is zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBLong")]
  public partial class PBLong : global::ProtoBuf.IExtensible
  {
    public PBLong() {}
    
    private long _long_value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="long_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long long_value
    {
      get { return _long_value; }
      set { _long_value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
