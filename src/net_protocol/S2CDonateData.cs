/*
 * Records one amount, type and role_name as a protobuf-net message. S2CGangDonateList repeats it
 * under its data tag, so each instance there becomes one length-delimited item.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDonateData")]
  public partial class S2CDonateData : global::ProtoBuf.IExtensible
  {
    public S2CDonateData() {}
    
    private int _amount;
    /// <summary>
    /// Required tag 1. protobuf-net writes it even at 0, so a zero amount still appears on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _role_name;
    /// <summary>
    /// Tag 3 uses the Default format, which for a string means UTF-8 bytes behind a length prefix.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
