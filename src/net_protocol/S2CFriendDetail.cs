/*
 * Pairs a PlayerBattleAttr with a vip level as a protobuf-net message. The attribute object is
 * written as a nested length-delimited message under tag 1, and the level as a varint under tag 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CFriendDetail")]
  public partial class S2CFriendDetail : global::ProtoBuf.IExtensible
  {
    public S2CFriendDetail() {}
    
    /// <summary>
    /// Starts null, because the constructor creates nothing. Code reading a fresh instance must
    /// check it before use.
    /// </summary>
    private PlayerBattleAttr _battleAttr;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="battleAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerBattleAttr battleAttr
    {
      get { return _battleAttr; }
      set { _battleAttr = value; }
    }
    private int _vip_level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip_level
    {
      get { return _vip_level; }
      set { _vip_level = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
