/*
 * Holds a kill_count, a nested PlayerAttr, a long life and two int counters, all five required
 * protobuf fields. It is the element type of PBGangBattleParticipant.players, so each entry is
 * written as a length-prefixed block inside that message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangBattlePlayer")]
  public partial class PBGangBattlePlayer : global::ProtoBuf.IExtensible
  {
    public PBGangBattlePlayer() {}
    
    private int _kill_count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="kill_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int kill_count
    {
      get { return _kill_count; }
      set { _kill_count = value; }
    }
    private PlayerAttr _player;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    /// <summary>
    /// life is a long while the other numbers are ints, so it can exceed int.MaxValue without
    /// overflow.
    /// </summary>
    private long _life;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long life
    {
      get { return _life; }
      set { _life = value; }
    }
    /// <summary>
    /// Required, unlike the optional leftCount of PBGangBattleParticipant, so it is always written
    /// even when 0.
    /// </summary>
    private int _left_count;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="left_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_count
    {
      get { return _left_count; }
      set { _left_count = value; }
    }
    private int _total_count;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }
    /// <summary>
    /// Keeps undeclared fields through a round trip.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
