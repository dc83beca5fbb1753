/*
 * Pairs a type code with a count as a protobuf-net message. Both are required int fields and are
 * written on every serialize, even when they are zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDiamond")]
  public partial class S2CDiamond : global::ProtoBuf.IExtensible
  {
    public S2CDiamond() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _count;
    /// <summary>
    /// As a TwosComplement int, a negative count is sign-extended to 64 bits and takes ten bytes on
    /// the wire. A count from 0 to 127 takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
