/*
 * Reports an int result under required tag 1 and a repeated PBAward list under tag 2. The result
 * is always written, even when 0, while an empty award list writes nothing, so a reader always
 * gets a result but may get no awards. This class does not define what each result value means.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CArenaEnded")]
  public partial class S2CArenaEnded : global::ProtoBuf.IExtensible
  {
    public S2CArenaEnded() {}
    
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(2, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
