/*
 * Requests a room through protobuf-net. room_name is length-prefixed string field 1, and room_type
 * and dest_id are varint fields 2 and 3; all three are required and written every time.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SRooomCreate")]
  public partial class C2SRooomCreate : global::ProtoBuf.IExtensible
  {
    public C2SRooomCreate() {}
    
    /// <summary>
    /// The length prefix counts UTF-8 bytes, not characters, so a name of three two-byte characters
    /// gets a prefix of 6.
    /// </summary>
    private string _room_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string room_name
    {
      get { return _room_name; }
      set { _room_name = value; }
    }
    private int _room_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="room_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_type
    {
      get { return _room_type; }
      set { _room_type = value; }
    }
    private int _dest_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="dest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dest_id
    {
      get { return _dest_id; }
      set { _dest_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
