/*
 * Pairs a 64-bit item id with a string payload, both required. The string is carried as-is;
 * nothing here parses it.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CItemData")]
  public partial class S2CItemData : global::ProtoBuf.IExtensible
  {
    public S2CItemData() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private string _data;
    /// <summary>
    /// data travels as UTF-8 bytes prefixed with their length, so its size on the wire grows with
    /// the payload plus a one-byte key and a varint length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string data
    {
      get { return _data; }
      set { _data = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
