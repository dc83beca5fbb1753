/*
 * Carries old_pwd, new_pwd and user_id as required protobuf-net fields 1 to 3: two
 * length-delimited strings followed by a varint id.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SChgPwd")]
  public partial class C2SChgPwd : global::ProtoBuf.IExtensible
  {
    public C2SChgPwd() {}
    
    private string _old_pwd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="old_pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string old_pwd
    {
      get { return _old_pwd; }
      set { _old_pwd = value; }
    }
    private string _new_pwd;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="new_pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string new_pwd
    {
      get { return _new_pwd; }
      set { _new_pwd = value; }
    }
    /// <summary>
    /// Written with key byte 0x18 (tag 3, varint wire type). A user_id of 300 encodes as 0xAC 0x02,
    /// so ids grow by one byte per seven bits of value.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
