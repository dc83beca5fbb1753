/*
 * Announces a PVE room start with the room id, the attributes of each player and the scene id. The
 * two ints are required, and the PlayerAttr list is repeated.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveRoomStart")]
  public partial class S2CPveRoomStart : global::ProtoBuf.IExtensible
  {
    public S2CPveRoomStart() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    /// <summary>
    /// The list is field 2 even though it sits between the ints. protobuf-net orders output by
    /// field number, not by declaration order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerAttr> _player_attrs = new global::System.Collections.Generic.List<PlayerAttr>();
    [global::ProtoBuf.ProtoMember(2, Name="player_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerAttr> player_attrs
    {
      get { return _player_attrs; }
    }
  
    private int _scene_id;
    /// <summary>
    /// scene_id is field 3 under key 0x18 and is always written, even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
