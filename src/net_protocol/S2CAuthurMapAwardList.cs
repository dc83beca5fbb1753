/*
 * Lists S2CAuthurMapAward entries as repeated tag 1. The readonly list is filled by adding during
 * deserialization, so an empty message gives an empty list, and reading the same data twice into
 * one instance doubles the entries.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAuthurMapAwardList")]
  public partial class S2CAuthurMapAwardList : global::ProtoBuf.IExtensible
  {
    public S2CAuthurMapAwardList() {}
    
    private readonly global::System.Collections.Generic.List<S2CAuthurMapAward> _awards = new global::System.Collections.Generic.List<S2CAuthurMapAward>();
    [global::ProtoBuf.ProtoMember(1, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAuthurMapAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
