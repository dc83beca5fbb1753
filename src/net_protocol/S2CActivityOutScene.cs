/*
 * Sends a list of PBAward entries under repeated tag 1 and nothing else. The list is created with
 * the object and has no setter, so callers add to it. Reading into a reused instance appends to
 * the awards it already holds.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CActivityOutScene")]
  public partial class S2CActivityOutScene : global::ProtoBuf.IExtensible
  {
    public S2CActivityOutScene() {}
    
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(1, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
