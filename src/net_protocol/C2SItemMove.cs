/*
 * Pairs a 64-bit item_id with a target_slot as required protobuf-net fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SItemMove")]
  public partial class C2SItemMove : global::ProtoBuf.IExtensible
  {
    public C2SItemMove() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// A required varint under key 0x10: a target_slot of 0 is still written, and a negative value
    /// costs ten bytes.
    /// </summary>
    private int _target_slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="target_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int target_slot
    {
      get { return _target_slot; }
      set { _target_slot = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
