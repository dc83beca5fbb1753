/*
 * Pairs a bidding price with a PBGang as a protobuf-net message. S2CGangBattleBiddingList repeats
 * it, so the same type appears both on its own and as a list item.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleBidding")]
  public partial class S2CGangBattleBidding : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleBidding() {}
    
    private int _bidding_price;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="bidding_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bidding_price
    {
      get { return _bidding_price; }
      set { _bidding_price = value; }
    }
    /// <summary>
    /// Starts null, since the constructor creates nothing. When set, the gang is nested as its own
    /// length-delimited message under tag 2.
    /// </summary>
    private PBGang _gang;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang gang
    {
      get { return _gang; }
      set { _gang = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
