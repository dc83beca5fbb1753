/*
 * Answers an authentication attempt with a required int result at tag 1 and five optional fields
 * at tags 2 to 6. Each optional field has a DefaultValue equal to its initializer. protobuf-net
 * omits a field whose value equals that default, and a reader that finds the field absent keeps
 * the same initializer.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAuthResp")]
  public partial class S2CAuthResp : global::ProtoBuf.IExtensible
  {
    public S2CAuthResp() {}
    
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Because 0 is both the default and a legal number, a user_id of 0 is never sent, and the
    /// reader cannot tell it from an absent id; the same holds for user_type and bind.
    /// </summary>
    private long _user_id = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// Starts as an empty string rather than null, so an omitted user_name or password reads back
    /// as "". Keep the initializer and DefaultValue equal: if they differed, a skipped field would
    /// read back as the initializer rather than the value that was skipped.
    /// </summary>
    private string _user_name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }
    private string _password = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    private int _user_type = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="user_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_type
    {
      get { return _user_type; }
      set { _user_type = value; }
    }
    private int _bind = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="bind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bind
    {
      get { return _bind; }
      set { _bind = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
