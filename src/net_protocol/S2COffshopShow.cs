/*
 * A field-less message; receiving it is the whole signal, and undeclared incoming fields are kept
 * for re-serialization.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2COffshopShow")]
  public partial class S2COffshopShow : global::ProtoBuf.IExtensible
  {
    public S2COffshopShow() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
