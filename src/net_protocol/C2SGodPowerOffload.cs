/*
 * Sends a group and pos pair as required protobuf-net varint fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGodPowerOffload")]
  public partial class C2SGodPowerOffload : global::ProtoBuf.IExtensible
  {
    public C2SGodPowerOffload() {}
    
    private int _group;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    /// <summary>
    /// Named pos rather than slot as in C2SGodPowerEquip, but still tag 2. The wire format ignores
    /// member names, so only the tag must match the peer.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
