/*
 * Describes one shop entry as four required int fields: shop_pos, item_id, amount and chargeTime.
 * item_id is an int here, whereas C2SSpriteFeed and C2SUseItem carry item_id as a long, so their
 * values cannot be copied in without a narrowing cast.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangShopItem")]
  public partial class PBGangShopItem : global::ProtoBuf.IExtensible
  {
    public PBGangShopItem() {}
    
    /// <summary>
    /// Field numbers, not names, identify members on the wire, so renumbering shop_pos would break
    /// compatibility with existing senders.
    /// </summary>
    private int _shop_pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="shop_pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int shop_pos
    {
      get { return _shop_pos; }
      set { _shop_pos = value; }
    }
    private int _item_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _amount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }
    /// <summary>
    /// chargeTime is a plain int varint, and the message gives it no unit.
    /// </summary>
    private int _chargeTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="chargeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chargeTime
    {
      get { return _chargeTime; }
      set { _chargeTime = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
