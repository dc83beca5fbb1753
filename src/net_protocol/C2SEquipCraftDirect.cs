/*
 * Pairs a craft_id with an equip_id: two 64-bit ids sent as required varints under tags 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SEquipCraftDirect")]
  public partial class C2SEquipCraftDirect : global::ProtoBuf.IExtensible
  {
    public C2SEquipCraftDirect() {}
    
    private long _craft_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="craft_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long craft_id
    {
      get { return _craft_id; }
      set { _craft_id = value; }
    }
    /// <summary>
    /// Declared as long, not int, so values above int.MaxValue fit. A value of 2^31 takes five
    /// varint bytes after the key byte 0x10.
    /// </summary>
    private long _equip_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="equip_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long equip_id
    {
      get { return _equip_id; }
      set { _equip_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
