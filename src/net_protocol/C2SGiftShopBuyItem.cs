/*
 * Carries a count, a 32-bit item_id and a 64-bit role_id as three required protobuf-net fields.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGiftShopBuyItem")]
  public partial class C2SGiftShopBuyItem : global::ProtoBuf.IExtensible
  {
    public C2SGiftShopBuyItem() {}
    
    /// <summary>
    /// Required and sent as a plain varint, so a count of 0 still appears as 0x08 0x00. A negative
    /// count is encoded in ten bytes; nothing here checks the range.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// Declared as int here, unlike the long item ids in the gem and item messages, so values above
    /// int.MaxValue cannot be sent.
    /// </summary>
    private int _item_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private long _role_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
