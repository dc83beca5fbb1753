/*
 * Holds an item_id and a gem_slot as required protobuf-net fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGemMakeSlot")]
  public partial class C2SGemMakeSlot : global::ProtoBuf.IExtensible
  {
    public C2SGemMakeSlot() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// A varint under key 0x10: slot 3 is the two bytes 0x10 0x03, and any value up to 127 stays at
    /// one byte after the key.
    /// </summary>
    private int _gem_slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="gem_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gem_slot
    {
      get { return _gem_slot; }
      set { _gem_slot = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
