/*
 * Declares a message with no fields, so an instance serializes to zero bytes; any fields a peer
 * does send are held only in the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAwardshopAward")]
  public partial class S2CAwardshopAward : global::ProtoBuf.IExtensible
  {
    public S2CAwardshopAward() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
