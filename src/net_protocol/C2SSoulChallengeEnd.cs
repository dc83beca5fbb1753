/*
 * Reports success as a required int, not a bool, in varint field 1, so any integer can be sent.
 * success 1 encodes as 0x08 0x01, and 0 as 0x08 0x00.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSoulChallengeEnd")]
  public partial class C2SSoulChallengeEnd : global::ProtoBuf.IExtensible
  {
    public C2SSoulChallengeEnd() {}
    
    private int _success;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="success", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int success
    {
      get { return _success; }
      set { _success = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
