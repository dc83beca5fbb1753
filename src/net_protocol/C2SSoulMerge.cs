/*
 * Sends a list of long soul ids as repeated field 1. The list is created once and exposed only
 * through a getter, so protobuf-net fills that same list on read.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSoulMerge")]
  public partial class C2SSoulMerge : global::ProtoBuf.IExtensible
  {
    public C2SSoulMerge() {}
    
    private readonly global::System.Collections.Generic.List<long> _merge_souls = new global::System.Collections.Generic.List<long>();
    /// <summary>
    /// Neither packed nor required: each id gets its own 0x08 tag, and an empty list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="merge_souls", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> merge_souls
    {
      get { return _merge_souls; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
