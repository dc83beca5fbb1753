/*
 * Protobuf-net message with four required fields and five optional strings. The required ones are
 * user_name, password, user_type and version, with tags 1 to 4. The optional ones are extended,
 * mac, device, udid and aid, with tags 5 to 9. Fields are matched by tag number, so the tags must
 * stay as they are for the peer to read them.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SAuth")]
  public partial class C2SAuth : global::ProtoBuf.IExtensible
  {
    public C2SAuth() {}
    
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
    private int _user_type;
    /// <summary>
    /// user_type is the only number here and is written as a varint. A negative value takes ten
    /// bytes.
    /// </summary>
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
    /// <summary>
    /// Each optional string starts at its DefaultValue. Protobuf-net does not write a field that
    /// still equals its default, so an unset optional field adds no bytes to the message.
    /// </summary>
    private string _extended = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="extended", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string extended
    {
      get { return _extended; }
      set { _extended = value; }
    }
    private string _mac = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="mac", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string mac
    {
      get { return _mac; }
      set { _mac = value; }
    }
    private string _device = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="device", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string device
    {
      get { return _device; }
      set { _device = value; }
    }
    private string _udid = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private string _aid = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string aid
    {
      get { return _aid; }
      set { _aid = value; }
    }
    /// <summary>
    /// The extension object keeps any unknown fields read from the wire alongside the nine known
    /// ones.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
