/*
 * Holds a nested S2CRoomPlayers message under tag 1 and an int scene under tag 2 for protobuf-net
 * to read and write. The tag numbers, not the property names, identify the values on the wire, so
 * they must stay as they are for both ends to agree.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoomPvpMatchSuccess")]
  public partial class S2CRoomPvpMatchSuccess : global::ProtoBuf.IExtensible
  {
    public S2CRoomPvpMatchSuccess() {}
    
    private S2CRoomPlayers _room_players;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_players", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CRoomPlayers room_players
    {
      get { return _room_players; }
      set { _room_players = value; }
    }
    private int _scene;
    /// <summary>
    /// Marked required, so a scene of 0 is still written; a scene of 5 goes out as the bytes 0x10
    /// 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="scene", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
