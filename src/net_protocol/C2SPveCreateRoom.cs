/*
 * Carries a single scene_id for protobuf-net. Because the member is required it is always written,
 * so a scene_id of 0 still costs two bytes on the wire: tag 0x08, then value 0x00.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPveCreateRoom")]
  public partial class C2SPveCreateRoom : global::ProtoBuf.IExtensible
  {
    public C2SPveCreateRoom() {}
    
    private int _scene_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
