/*
 * Has no declared fields, so its arrival alone is the signal; any fields it does receive are kept
 * in extensionObject.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CKoreaSnsAward")]
  public partial class S2CKoreaSnsAward : global::ProtoBuf.IExtensible
  {
    public S2CKoreaSnsAward() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
