/*
 * Describes one territory as a protobuf-net message: two required ints for id and state, then
 * three optional nested messages for bids, supports and the occupant gang. The optional members
 * default to null, and protobuf-net writes nothing for a null member, so a territory with no
 * bidding list costs no bytes for tag 3. S2CGangBattleTerritoryList repeats this message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleTerritory")]
  public partial class S2CGangBattleTerritory : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleTerritory() {}
    
    private int _territory_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="territory_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int territory_id
    {
      get { return _territory_id; }
      set { _territory_id = value; }
    }
    /// <summary>
    /// A required int, written even at 0. Nothing here limits its range, so any int the sender
    /// picks arrives unchanged.
    /// </summary>
    private int _territory_state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="territory_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int territory_state
    {
      get { return _territory_state; }
      set { _territory_state = value; }
    }
    /// <summary>
    /// Null unless assigned. A received message without tag 3 leaves it null rather than holding an
    /// empty list object, so readers must check for null.
    /// </summary>
    private S2CGangBattleBiddingList _gangBiddingList = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gangBiddingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CGangBattleBiddingList gangBiddingList
    {
      get { return _gangBiddingList; }
      set { _gangBiddingList = value; }
    }
    private S2CGangBattleSupportList _gangSupportList = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="gangSupportList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CGangBattleSupportList gangSupportList
    {
      get { return _gangSupportList; }
      set { _gangSupportList = value; }
    }
    private PBGang _occupant_gang = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="occupant_gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang occupant_gang
    {
      get { return _occupant_gang; }
      set { _occupant_gang = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
