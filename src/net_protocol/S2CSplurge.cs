/*
 * Carries a required string role_name under tag 1, a required int type under tag 2, and three
 * optional strings, param1 to param3, under tags 3 to 5. protobuf-net writes each string as a
 * UTF-8 byte length followed by the bytes, and leaves an optional one out while it equals the
 * empty string.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSplurge")]
  public partial class S2CSplurge : global::ProtoBuf.IExtensible
  {
    public S2CSplurge() {}
    
    /// <summary>
    /// There is no initializer, so this is null on a new instance; a name such as Al is written as
    /// 0x0A 0x02 followed by its two UTF-8 bytes.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Starts as the empty string to match its DefaultValue, so a message decoded without tag 3
    /// gives back empty, never null.
    /// </summary>
    private string _param1 = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="param1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string param1
    {
      get { return _param1; }
      set { _param1 = value; }
    }
    private string _param2 = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="param2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string param2
    {
      get { return _param2; }
      set { _param2 = value; }
    }
    private string _param3 = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="param3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string param3
    {
      get { return _param3; }
      set { _param3 = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
