/*
 * Groups a required PBGang message with a repeated list of PBGangBattlePlayer messages and two
 * optional int counters, leftCount and totalCount. The serializer fills the player list in place,
 * and the counters fall back to 0 when the sender omits them.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangBattleParticipant")]
  public partial class PBGangBattleParticipant : global::ProtoBuf.IExtensible
  {
    public PBGangBattleParticipant() {}
    
    private PBGang _gang;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang gang
    {
      get { return _gang; }
      set { _gang = value; }
    }
    /// <summary>
    /// Getter-only and created eagerly, so it is never null. Each field 2 entry read from the wire
    /// is appended in order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGangBattlePlayer> _players = new global::System.Collections.Generic.List<PBGangBattlePlayer>();
    [global::ProtoBuf.ProtoMember(2, Name="players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangBattlePlayer> players
    {
      get { return _players; }
    }
  
    /// <summary>
    /// PBGangBattlePlayer carries left_count and total_count as required fields, but these two are
    /// optional: a 0 is not written and reads back as 0.
    /// </summary>
    private int _leftCount = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="leftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftCount
    {
      get { return _leftCount; }
      set { _leftCount = value; }
    }
    private int _totalCount = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="totalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalCount
    {
      get { return _totalCount; }
      set { _totalCount = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
