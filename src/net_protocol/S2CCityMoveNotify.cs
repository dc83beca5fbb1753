/*
 * Carries a role id and a PBVector3 position as a protobuf-net message. Both are required tags, so
 * every serialize writes them, even when the id is 0.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CCityMoveNotify")]
  public partial class S2CCityMoveNotify : global::ProtoBuf.IExtensible
  {
    public S2CCityMoveNotify() {}
    
    private long _role_id;
    /// <summary>
    /// With TwosComplement, tag 1 is a plain varint. A small non-negative id costs one or two
    /// bytes, while a negative id always costs ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private PBVector3 _position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBVector3 position
    {
      get { return _position; }
      set { _position = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
