/*
 * Describes a room to open as five required protobuf-net fields. room_name and password are
 * length-prefixed UTF-8 strings in fields 1 and 2, and room_scene, pvp_type and level are varints
 * in fields 3 to 5. Every field is written on each send, in field-number order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPvpOpenRoom")]
  public partial class C2SPvpOpenRoom : global::ProtoBuf.IExtensible
  {
    public C2SPvpOpenRoom() {}
    
    /// <summary>
    /// Field 1 is written as tag 0x0A, a byte length, then the UTF-8 bytes, so the name "ab"
    /// encodes as 0x0A 0x02 0x61 0x62.
    /// </summary>
    private string _room_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string room_name
    {
      get { return _room_name; }
      set { _room_name = value; }
    }
    private string _password;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    private int _room_scene;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="room_scene", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_scene
    {
      get { return _room_scene; }
      set { _room_scene = value; }
    }
    private int _pvp_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="pvp_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pvp_type
    {
      get { return _pvp_type; }
      set { _pvp_type = value; }
    }
    /// <summary>
    /// Tag 0x28; a level of 10 is written as 0x28 0x0A.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
