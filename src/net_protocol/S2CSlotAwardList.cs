/*
 * Bundles repeated S2CSlotAward messages under tag 1, and each element is length-prefixed on its
 * own. An award with awardType 1 and award 300 becomes 0x0A 0x05, followed by its five bytes 0x08
 * 0x01 0x10 0xAC 0x02.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotAwardList")]
  public partial class S2CSlotAwardList : global::ProtoBuf.IExtensible
  {
    public S2CSlotAwardList() {}
    
    private readonly global::System.Collections.Generic.List<S2CSlotAward> _awards = new global::System.Collections.Generic.List<S2CSlotAward>();
    [global::ProtoBuf.ProtoMember(1, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CSlotAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
