/*
 * Identifies one chat peer by a 64-bit role id and a role name. Both are required and always
 * written.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPrivateChatPlayer")]
  public partial class S2CPrivateChatPlayer : global::ProtoBuf.IExtensible
  {
    public S2CPrivateChatPlayer() {}
    
    private long _role_id;
    /// <summary>
    /// role_id is sent as a plain varint, for example 300 as two bytes; a negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name;
    /// <summary>
    /// role_name is field 2 with wire type length-delimited, so its key byte is 0x12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
