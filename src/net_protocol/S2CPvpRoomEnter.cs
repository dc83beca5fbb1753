/*
 * Sends the PVP room being entered as a required nested PBPvpRoom, plus the players already in it
 * as repeated PBRoomPlayer entries.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPvpRoomEnter")]
  public partial class S2CPvpRoomEnter : global::ProtoBuf.IExtensible
  {
    public S2CPvpRoomEnter() {}
    
    private PBPvpRoom _room;
    /// <summary>
    /// The room is written length-delimited under key 0x0A; its layout follows PBPvpRoom's own
    /// contract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPvpRoom room
    {
      get { return _room; }
      set { _room = value; }
    }
    private readonly global::System.Collections.Generic.List<PBRoomPlayer> _players = new global::System.Collections.Generic.List<PBRoomPlayer>();
    /// <summary>
    /// Player records follow as field 2, one per entry; an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRoomPlayer> players
    {
      get { return _players; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
