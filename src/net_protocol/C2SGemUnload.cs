/*
 * Names an equipment item and a gem_slot as required protobuf-net fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGemUnload")]
  public partial class C2SGemUnload : global::ProtoBuf.IExtensible
  {
    public C2SGemUnload() {}
    
    private long _equip_item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="equip_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long equip_item_id
    {
      get { return _equip_item_id; }
      set { _equip_item_id = value; }
    }
    /// <summary>
    /// The slot sits at tag 2 here, where C2SGemEmbed uses tag 3. The tag, not the name, decides
    /// which wire field carries the slot.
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
