/*
 * Holds a role_id and a hardwareSn string as required protobuf-net fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SEnter")]
  public partial class C2SEnter : global::ProtoBuf.IExtensible
  {
    public C2SEnter() {}
    
    /// <summary>
    /// Because the field is required and starts at 0, an unassigned role_id is sent as an explicit
    /// 0x08 0x00. The receiver cannot tell it apart from a real zero.
    /// </summary>
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _hardwareSn;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="hardwareSn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string hardwareSn
    {
      get { return _hardwareSn; }
      set { _hardwareSn = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
