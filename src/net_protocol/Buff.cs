/*
 * Protobuf-net message with no fields. Its extension object still keeps any unknown fields read
 * from the wire.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="Buff")]
  public partial class Buff : global::ProtoBuf.IExtensible
  {
    public Buff() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
