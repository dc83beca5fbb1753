/*
 * Sends the players in a room as a repeated PBRoomPlayer list, plus an optional int scene.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoomPlayers")]
  public partial class S2CRoomPlayers : global::ProtoBuf.IExtensible
  {
    public S2CRoomPlayers() {}
    
    /// <summary>
    /// One length-delimited record per player is appended in wire order; an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRoomPlayer> _players = new global::System.Collections.Generic.List<PBRoomPlayer>();
    [global::ProtoBuf.ProtoMember(1, Name="players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRoomPlayer> players
    {
      get { return _players; }
    }
    /// <summary>
    /// Because scene is optional with a default of 0, protobuf-net omits a zero value. A reader
    /// therefore cannot tell a sent 0 from an absent field.
    /// </summary>
    private int _scene = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="scene", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scene
    {
      get { return _scene; }
      set { _scene = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
