/*
 * Wraps one PBRooom under tag 1 and the repeated PBRooomPlayer entries under tag 2. Each list
 * element goes on the wire as its own length-prefixed copy of tag 2, in list order, so decoding
 * keeps the order the sender used.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRooomPlayers")]
  public partial class S2CRooomPlayers : global::ProtoBuf.IExtensible
  {
    public S2CRooomPlayers() {}
    
    private PBRooom _room;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBRooom room
    {
      get { return _room; }
      set { _room = value; }
    }
    /// <summary>
    /// There is no setter, so callers fill the list with Add and the same list instance lives as
    /// long as the message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRooomPlayer> _players = new global::System.Collections.Generic.List<PBRooomPlayer>();
    [global::ProtoBuf.ProtoMember(2, Name="players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRooomPlayer> players
    {
      get { return _players; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
