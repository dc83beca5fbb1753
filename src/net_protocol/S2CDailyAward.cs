/*
 * A protobuf-net message with no fields of its own, so an instance serializes to zero bytes. Any
 * fields it receives are kept only in extensionObject.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDailyAward")]
  public partial class S2CDailyAward : global::ProtoBuf.IExtensible
  {
    public S2CDailyAward() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
