/*
 * Describes one item as a protobuf-net message: four required scalars (item_index, quantity,
 * dietime, data) followed by a repeated list of PBRuneSlot entries under field 5. The scalars are
 * read and written through plain properties, while rune_slots is a getter-only list that the
 * serializer fills in place.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="ItemData")]
  public partial class ItemData : global::ProtoBuf.IExtensible
  {
    public ItemData() {}
    
    private int _item_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_index
    {
      get { return _item_index; }
      set { _item_index = value; }
    }
    private int _quantity;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }
    /// <summary>
    /// dietime is a plain int varint like the other scalars; this class gives it no unit or range.
    /// </summary>
    private int _dietime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="dietime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dietime
    {
      get { return _dietime; }
      set { _dietime = value; }
    }
    private string _data;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string data
    {
      get { return _data; }
      set { _data = value; }
    }
    /// <summary>
    /// This list is never null and never replaced. Deserializing into an existing instance, as a
    /// merge does, appends slots to whatever it already holds, so clear it first when reusing an
    /// object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRuneSlot> _rune_slots = new global::System.Collections.Generic.List<PBRuneSlot>();
    [global::ProtoBuf.ProtoMember(5, Name="rune_slots", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRuneSlot> rune_slots
    {
      get { return _rune_slots; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
