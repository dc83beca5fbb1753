/*
 * Another field-free message: an instance writes no bytes, so its empty body carries nothing
 * beyond the message type, and unknown incoming fields go to the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAwardshopShow")]
  public partial class S2CAwardshopShow : global::ProtoBuf.IExtensible
  {
    public S2CAwardshopShow() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
