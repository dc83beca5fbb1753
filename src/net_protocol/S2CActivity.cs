/*
 * Wraps a repeated list of PBActivity entries under tag 1. The list is readonly and
 * deserialization merges into it, so reading into an instance that already holds items appends to
 * them instead of replacing them; call Clear first when reusing an instance.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CActivity")]
  public partial class S2CActivity : global::ProtoBuf.IExtensible
  {
    public S2CActivity() {}
    
    private readonly global::System.Collections.Generic.List<PBActivity> _activity = new global::System.Collections.Generic.List<PBActivity>();
    [global::ProtoBuf.ProtoMember(1, Name="activity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBActivity> activity
    {
      get { return _activity; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
