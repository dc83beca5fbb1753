/*
 * Carries a repeated list of 64-bit item ids under tag 1 for protobuf-net.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGemMerge")]
  public partial class C2SGemMerge : global::ProtoBuf.IExtensible
  {
    public C2SGemMerge() {}
    
    /// <summary>
    /// Each id is written with its own 0x08 key, so three ids under 128 cost six bytes. Duplicate
    /// ids are kept exactly as added.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _items = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
