/*
 * Carries one required int id as varint field 1, the only data the serializer writes. The caller
 * must set it before sending, since an unset id still goes out as 0.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPveRoomList")]
  public partial class C2SPveRoomList : global::ProtoBuf.IExtensible
  {
    public C2SPveRoomList() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
