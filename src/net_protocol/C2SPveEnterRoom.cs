/*
 * Wraps one room_id as protobuf field 1, which the serializer writes as a plain varint. For
 * example, 300 becomes 0x08 0xAC 0x02, while a negative id is sign-extended to ten value bytes.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPveEnterRoom")]
  public partial class C2SPveEnterRoom : global::ProtoBuf.IExtensible
  {
    public C2SPveEnterRoom() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
