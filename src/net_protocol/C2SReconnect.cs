/*
 * Gathers reconnect data into seven required protobuf-net fields. passport_name, pwd, udid, aid
 * and version are length-prefixed strings, while user_id (a long) and user_type are varints. The
 * serializer writes them in field-number order 1 to 7, so udid, aid and version follow the two
 * integers on the wire even though they are strings. Fields not in this contract are kept in the
 * extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SReconnect")]
  public partial class C2SReconnect : global::ProtoBuf.IExtensible
  {
    public C2SReconnect() {}
    
    private string _passport_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="passport_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string passport_name
    {
      get { return _passport_name; }
      set { _passport_name = value; }
    }
    private string _pwd;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pwd
    {
      get { return _pwd; }
      set { _pwd = value; }
    }
    /// <summary>
    /// A long in TwosComplement format takes up to ten varint bytes; user_id 1 encodes as 0x18
    /// 0x01, after the two string fields.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private int _user_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="user_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_type
    {
      get { return _user_type; }
      set { _user_type = value; }
    }
    private string _udid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private string _aid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string aid
    {
      get { return _aid; }
      set { _aid = value; }
    }
    /// <summary>
    /// Field 7 uses tag 0x3A, followed by the string's byte length and its UTF-8 bytes.
    /// </summary>
    private string _version;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string version
    {
      get { return _version; }
      set { _version = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
