/*
 * Wraps a repeated list of PBGangMember entries under tag 1 as a protobuf-net message. Unknown
 * tags from a sender are kept in extensionObject.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangMemberList")]
  public partial class S2CGangMemberList : global::ProtoBuf.IExtensible
  {
    public S2CGangMemberList() {}
    
    private readonly global::System.Collections.Generic.List<PBGangMember> _member = new global::System.Collections.Generic.List<PBGangMember>();
    [global::ProtoBuf.ProtoMember(1, Name="member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangMember> member
    {
      get { return _member; }
    }
  
    /// <summary>
    /// GetExtensionObject creates the storage only when called with createIfMissing true. A message
    /// with no unknown tags can therefore leave this field null.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
