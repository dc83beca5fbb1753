/*
 * Wraps a repeated list of S2CGangBattleBidding messages under tag 1. Each item nests its price
 * and PBGang, so one list message carries every bid in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleBiddingList")]
  public partial class S2CGangBattleBiddingList : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleBiddingList() {}
    
    /// <summary>
    /// Never null and only changed in place. Merging a second message into this one appends its
    /// bids after the existing ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CGangBattleBidding> _gangBidding = new global::System.Collections.Generic.List<S2CGangBattleBidding>();
    [global::ProtoBuf.ProtoMember(1, Name="gangBidding", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGangBattleBidding> gangBidding
    {
      get { return _gangBidding; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
