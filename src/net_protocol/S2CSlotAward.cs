/*
 * Carries two required ints, awardType under tag 1 and award under tag 2, both as plain varints,
 * so each is written even when it is 0. A negative value costs ten bytes, since TwosComplement
 * sign-extends it to 64 bits.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotAward")]
  public partial class S2CSlotAward : global::ProtoBuf.IExtensible
  {
    public S2CSlotAward() {}
    
    private int _awardType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="awardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int awardType
    {
      get { return _awardType; }
      set { _awardType = value; }
    }
    /// <summary>
    /// An award of 300 is encoded as 0x10 0xAC 0x02.
    /// </summary>
    private int _award;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int award
    {
      get { return _award; }
      set { _award = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
