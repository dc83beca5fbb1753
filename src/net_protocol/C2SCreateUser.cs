/*
 * Carries user_name, password, user_type, version, udid and aid as six required protobuf-net
 * fields, tags 1 to 6. Five are length-delimited strings and user_type is a varint. A string
 * shorter than 128 bytes adds two bytes of overhead: one key byte and one length byte.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SCreateUser")]
  public partial class C2SCreateUser : global::ProtoBuf.IExtensible
  {
    public C2SCreateUser() {}
    
    private string _user_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string user_name
    {
      get { return _user_name; }
      set { _user_name = value; }
    }
    private string _password;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    /// <summary>
    /// Declared between the string fields at tag 3. protobuf-net writes members in tag order, so on
    /// the wire it follows user_name and password and precedes version.
    /// </summary>
    private int _user_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="user_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_type
    {
      get { return _user_type; }
      set { _user_type = value; }
    }
    private string _version;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string version
    {
      get { return _version; }
      set { _version = value; }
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
    /// Stores any fields beyond tags 1 to 6 met while reading, so a message read and re-sent
    /// through this class keeps them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
