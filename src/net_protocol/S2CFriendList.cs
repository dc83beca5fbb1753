/*
 * Holds a repeated list of PBFriend entries under tag 1 as a protobuf-net message. Its only other
 * state is the extension object for unknown tags.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CFriendList")]
  public partial class S2CFriendList : global::ProtoBuf.IExtensible
  {
    public S2CFriendList() {}
    
    /// <summary>
    /// An empty list serializes to no bytes, so an empty friend list and an absent one read back
    /// the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBFriend> _friends = new global::System.Collections.Generic.List<PBFriend>();
    [global::ProtoBuf.ProtoMember(1, Name="friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBFriend> friends
    {
      get { return _friends; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
