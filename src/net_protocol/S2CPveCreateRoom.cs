/*
 * Describes a newly created PVE room: an int room id, a room name and a scene id. All three are
 * required and written on every serialize.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveCreateRoom")]
  public partial class S2CPveCreateRoom : global::ProtoBuf.IExtensible
  {
    public S2CPveCreateRoom() {}
    
    private int _room_id;
    /// <summary>
    /// room_id is a 32-bit int here, unlike the long role ids used elsewhere in these messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    private string _room_name;
    /// <summary>
    /// The name is written as UTF-8 behind a length prefix under key 0x12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="room_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string room_name
    {
      get { return _room_name; }
      set { _room_name = value; }
    }
    private int _scene_id;
    /// <summary>
    /// scene_id is field 3 as a varint, with key byte 0x18.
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
