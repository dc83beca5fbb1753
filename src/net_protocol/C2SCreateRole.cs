/*
 * Pairs an occupation code and a role_name with a user_id, as three required protobuf-net fields.
 * The int and the long both use plain varints, and the string is length-prefixed UTF-8.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SCreateRole")]
  public partial class C2SCreateRole : global::ProtoBuf.IExtensible
  {
    public C2SCreateRole() {}
    
    /// <summary>
    /// Required, so an occupation of 0 is still written as 0x08 0x00 rather than omitted. A
    /// negative code would cost ten bytes, because TwosComplement is not zig-zag.
    /// </summary>
    private int _occupation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int occupation
    {
      get { return _occupation; }
      set { _occupation = value; }
    }
    private string _role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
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
