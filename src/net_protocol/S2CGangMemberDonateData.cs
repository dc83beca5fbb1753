/*
 * Holds one required int, gang_exp, as a protobuf-net message. It is written on every serialize,
 * and as a TwosComplement varint a value from 0 to 127 costs one byte after the key.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangMemberDonateData")]
  public partial class S2CGangMemberDonateData : global::ProtoBuf.IExtensible
  {
    public S2CGangMemberDonateData() {}
    
    private int _gang_exp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_exp
    {
      get { return _gang_exp; }
      set { _gang_exp = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
