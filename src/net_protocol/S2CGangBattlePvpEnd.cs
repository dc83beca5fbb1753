/*
 * Sorts PBGangBattlePlayer entries into win_player and lose_player lists under tags 1 and 2, plus
 * a required nested S2CGangBattlePlayerCount under tag 3. The two lists share an element type, so
 * only the tag number tells a reader which list a player belongs to. ENUM_TYPE names a single
 * value, 0, and no field here is typed by it.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattlePvpEnd")]
  public partial class S2CGangBattlePvpEnd : global::ProtoBuf.IExtensible
  {
    public S2CGangBattlePvpEnd() {}
    
    private readonly global::System.Collections.Generic.List<PBGangBattlePlayer> _win_player = new global::System.Collections.Generic.List<PBGangBattlePlayer>();
    [global::ProtoBuf.ProtoMember(1, Name="win_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangBattlePlayer> win_player
    {
      get { return _win_player; }
    }
  
    private readonly global::System.Collections.Generic.List<PBGangBattlePlayer> _lose_player = new global::System.Collections.Generic.List<PBGangBattlePlayer>();
    [global::ProtoBuf.ProtoMember(2, Name="lose_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangBattlePlayer> lose_player
    {
      get { return _lose_player; }
    }
  
    /// <summary>
    /// Starts null. When set, its whole count list nests under tag 3, so the counts travel in the
    /// same message as the player lists.
    /// </summary>
    private S2CGangBattlePlayerCount _player_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="player_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CGangBattlePlayerCount player_count
    {
      get { return _player_count; }
      set { _player_count = value; }
    }
  
    [global::ProtoBuf.ProtoContract(Name="ENUM_TYPE")]
    public enum ENUM_TYPE
    {
        
      [global::ProtoBuf.ProtoEnum(Name="ENUM_TYPE_WIN", Value=0)]
      ENUM_TYPE_WIN = 0
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
