/*
 * Carries two name and password pairs: old_name with old_pwd, and passport_name with pwd. It also
 * carries user_id, user_type and mail, as a seven-field protobuf-net message. Every member is
 * marked IsRequired, so each is written even when it holds zero. The tag numbers, not the property
 * order or names, decide the wire layout, so they must match the peer's definition.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SBindDevicePassport")]
  public partial class C2SBindDevicePassport : global::ProtoBuf.IExtensible
  {
    public C2SBindDevicePassport() {}
    
    private string _old_name;
    /// <summary>
    /// Tag 1 is a length-delimited UTF-8 string: a value "ab" goes out as key byte 0x0A, length
    /// 0x02, then its two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="old_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string old_name
    {
      get { return _old_name; }
      set { _old_name = value; }
    }
    private string _old_pwd;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="old_pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string old_pwd
    {
      get { return _old_pwd; }
      set { _old_pwd = value; }
    }
    private string _passport_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="passport_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string passport_name
    {
      get { return _passport_name; }
      set { _passport_name = value; }
    }
    private string _pwd;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pwd
    {
      get { return _pwd; }
      set { _pwd = value; }
    }
    private long _user_id;
    /// <summary>
    /// TwosComplement means a plain varint, not zig-zag. Positive ids take one byte per seven bits,
    /// while any negative value takes the full ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private int _user_type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="user_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_type
    {
      get { return _user_type; }
      set { _user_type = value; }
    }
    private string _mail;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string mail
    {
      get { return _mail; }
      set { _mail = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags fall outside 1 to 7. GetExtensionObject creates
    /// it only when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
