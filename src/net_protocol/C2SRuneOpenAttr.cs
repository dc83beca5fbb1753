/*
 * Sends item_id as a long and rune_slot and type as ints, in required protobuf-net fields 1 to 3.
 * The serializer writes all three on each send and keeps any unknown fields read from the wire in
 * the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SRuneOpenAttr")]
  public partial class C2SRuneOpenAttr : global::ProtoBuf.IExtensible
  {
    public C2SRuneOpenAttr() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _rune_slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rune_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rune_slot
    {
      get { return _rune_slot; }
      set { _rune_slot = value; }
    }
    /// <summary>
    /// Tag 0x18; type 4 encodes as 0x18 0x04, and a negative type takes ten bytes as a
    /// two's-complement varint.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
