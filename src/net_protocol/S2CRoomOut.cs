/*
 * Reports that a role left a room, together with a master_id. Both are required 64-bit ids.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoomOut")]
  public partial class S2CRoomOut : global::ProtoBuf.IExtensible
  {
    public S2CRoomOut() {}
    
    private long _role_id;
    /// <summary>
    /// role_id is field 1, with key byte 0x08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private long _master_id;
    /// <summary>
    /// master_id is field 2, with key byte 0x10. Both ids are written even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="master_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long master_id
    {
      get { return _master_id; }
      set { _master_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
