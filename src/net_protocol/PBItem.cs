/*
 * Carries one item entry as a protobuf message: item_id and slot are always written, even when
 * zero, while data is a nested ItemData message that is left out while null. protobuf-net reads
 * and writes it by the attribute tags, and fields this contract does not list are kept in the
 * extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBItem")]
  public partial class PBItem : global::ProtoBuf.IExtensible
  {
    public PBItem() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }
    /// <summary>
    /// Starts null and is written only when set, so a reader that finds no tag 3 keeps null here.
    /// </summary>
    private ItemData _data = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ItemData data
    {
      get { return _data; }
      set { _data = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
