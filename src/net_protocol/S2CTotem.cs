/*
 * Has no fields of its own, so protobuf-net writes it as zero bytes; unrecognised fields read into
 * it are held by the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CTotem")]
  public partial class S2CTotem : global::ProtoBuf.IExtensible
  {
    public S2CTotem() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
