/*
 * Carries a list of PBArenaPlayer entries as repeated tag 1. The readonly list has no setter, so
 * deserialization fills it by adding, and reading into a reused instance appends to the players
 * already there.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CArenaPlayers")]
  public partial class S2CArenaPlayers : global::ProtoBuf.IExtensible
  {
    public S2CArenaPlayers() {}
    
    private readonly global::System.Collections.Generic.List<PBArenaPlayer> _players = new global::System.Collections.Generic.List<PBArenaPlayer>();
    [global::ProtoBuf.ProtoMember(1, Name="players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArenaPlayer> players
    {
      get { return _players; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
