/*
 * Has no fields, so serializing it writes zero bytes, and any fields received are kept only in the
 * extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSoulPossess")]
  public partial class S2CSoulPossess : global::ProtoBuf.IExtensible
  {
    public S2CSoulPossess() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
