/*
 * Holds only a repeated list of PBCount entries under tag 1 for protobuf-net.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SHangOffline")]
  public partial class C2SHangOffline : global::ProtoBuf.IExtensible
  {
    public C2SHangOffline() {}
    
    /// <summary>
    /// Each element becomes a nested message with key byte 0x0A. An empty list serializes to zero
    /// bytes, so the whole message can be empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBCount> _monster = new global::System.Collections.Generic.List<PBCount>();
    [global::ProtoBuf.ProtoMember(1, Name="monster", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCount> monster
    {
      get { return _monster; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
