/*
 * Names the room to enter by room_id and room_type, required varint fields 1 and 2 that
 * protobuf-net always writes. room_id 300 with room_type 1 encodes as 0x08 0xAC 0x02 0x10 0x01.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SRooomEnter")]
  public partial class C2SRooomEnter : global::ProtoBuf.IExtensible
  {
    public C2SRooomEnter() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    /// <summary>
    /// room_type is field 2 here but field 1 in C2SRooomList; field numbers belong to each message
    /// separately.
    /// </summary>
    private int _room_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="room_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_type
    {
      get { return _room_type; }
      set { _room_type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
