/*
 * Declares no fields; an instance serializes to zero bytes unless fields were stored in its
 * extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CKoreaSnsSendList")]
  public partial class S2CKoreaSnsSendList : global::ProtoBuf.IExtensible
  {
    public S2CKoreaSnsSendList() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
