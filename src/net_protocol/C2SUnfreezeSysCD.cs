/*
 * Packs two required ints, type and slot, into a protobuf message under keys 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SUnfreezeSysCD")]
  public partial class C2SUnfreezeSysCD : global::ProtoBuf.IExtensible
  {
    public C2SUnfreezeSysCD() {}
    
    private int _type;
    /// <summary>
    /// Because it is required, type is always emitted, so a receiver sees an explicit 0 rather than
    /// an absent field when it was never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }
    /// <summary>
    /// GetExtensionObject below creates this on demand.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
