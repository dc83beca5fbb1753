/*
 * Sends a repeated list of S2CGangBattleTerritory entries plus four optional fields: gang_id, a
 * PBGang, an isGangAdmin int and a curr_time int. Each optional field has a DefaultValue, so
 * protobuf-net omits it when it equals that default. A reader therefore cannot tell a field sent
 * at its default from an absent one.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleTerritoryList")]
  public partial class S2CGangBattleTerritoryList : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleTerritoryList() {}
    
    /// <summary>
    /// Each territory nests its own bidding and support lists, so one message of this type can
    /// carry the full tree for every territory.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CGangBattleTerritory> _territory = new global::System.Collections.Generic.List<S2CGangBattleTerritory>();
    [global::ProtoBuf.ProtoMember(1, Name="territory", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGangBattleTerritory> territory
    {
      get { return _territory; }
    }
  
    private long _gang_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private PBGang _gang = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang gang
    {
      get { return _gang; }
      set { _gang = value; }
    }
    /// <summary>
    /// An int, not a bool, so any value is kept. A value of 0 cannot be told apart from not sent.
    /// </summary>
    private int _isGangAdmin = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="isGangAdmin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isGangAdmin
    {
      get { return _isGangAdmin; }
      set { _isGangAdmin = value; }
    }
    /// <summary>
    /// Optional int with default 0. For example, a curr_time of 0 writes no bytes, while 1 writes
    /// the tag-5 key byte and one varint byte.
    /// </summary>
    private int _curr_time = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="curr_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curr_time
    {
      get { return _curr_time; }
      set { _curr_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
