/*
 * Reports left_count and total_count for one gang_id as three required protobuf fields.
 * PBGangBattlePlayer and PBGangBattleParticipant carry the same counter pair, but here it is keyed
 * by gang_id instead of belonging to a player entry.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangBattlePlayerCount")]
  public partial class PBGangBattlePlayerCount : global::ProtoBuf.IExtensible
  {
    public PBGangBattlePlayerCount() {}
    
    /// <summary>
    /// gang_id is a long written as field 1; as a TwosComplement varint, a negative id costs ten
    /// bytes.
    /// </summary>
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _left_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="left_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_count
    {
      get { return _left_count; }
      set { _left_count = value; }
    }
    /// <summary>
    /// Nothing here ties total_count to left_count; for example, left_count 7 with total_count 10
    /// is just two independent ints.
    /// </summary>
    private int _total_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
