/*
 * Wraps a repeated list of PBGangBattlePlayerCount entries under tag 1. S2CGangBattlePvpEnd embeds
 * this whole message as its required player_count field.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattlePlayerCount")]
  public partial class S2CGangBattlePlayerCount : global::ProtoBuf.IExtensible
  {
    public S2CGangBattlePlayerCount() {}
    
    /// <summary>
    /// Created with the object and never replaced. With no entries the message serializes to zero
    /// bytes, so embedding it costs only its key and a zero length.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGangBattlePlayerCount> _player_count = new global::System.Collections.Generic.List<PBGangBattlePlayerCount>();
    [global::ProtoBuf.ProtoMember(1, Name="player_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangBattlePlayerCount> player_count
    {
      get { return _player_count; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
