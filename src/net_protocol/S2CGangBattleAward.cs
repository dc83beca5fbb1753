/*
 * Groups an award type with a repeated list of PBAward entries as a protobuf-net message. The type
 * is a required varint under tag 1, and each award is a nested message under tag 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleAward")]
  public partial class S2CGangBattleAward : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleAward() {}
    
    private int _awardType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="awardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int awardType
    {
      get { return _awardType; }
      set { _awardType = value; }
    }
    /// <summary>
    /// A readonly list made at construction with no setter. Deserializing fills it, and callers add
    /// to it or clear it in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAward> _award = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(2, Name="award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> award
    {
      get { return _award; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
