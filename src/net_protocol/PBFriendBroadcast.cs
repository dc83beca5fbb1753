/*
 * Carries a role_id long and an int type as required fields 1 and 2 of a protobuf-net message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBFriendBroadcast")]
  public partial class PBFriendBroadcast : global::ProtoBuf.IExtensible
  {
    public PBFriendBroadcast() {}
    
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// type is a bare int with no enum constraining it here, so unexpected values pass through
    /// unchanged.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Fields not declared in this class are kept here across a read and a rewrite.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
