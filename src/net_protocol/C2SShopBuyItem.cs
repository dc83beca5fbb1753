/*
 * Sends item_id and count as required int varints in fields 1 and 2. Unlike in the rune messages,
 * item_id here is 32-bit; a count of 5 for item 300 encodes as 0x08 0xAC 0x02 0x10 0x05.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SShopBuyItem")]
  public partial class C2SShopBuyItem : global::ProtoBuf.IExtensible
  {
    public C2SShopBuyItem() {}
    
    private int _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// Sent even when 0, since the member is required.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
