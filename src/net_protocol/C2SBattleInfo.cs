/*
 * Wraps a repeated list of PBBattleInfo entries for protobuf-net under field tag 1. Fields read
 * from the wire that this class does not declare are kept through the IExtensible hook.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SBattleInfo")]
  public partial class C2SBattleInfo : global::ProtoBuf.IExtensible
  {
    public C2SBattleInfo() {}
    
    /// <summary>
    /// Readonly with no setter, so deserializing appends into this list rather than replacing it.
    /// An empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBBattleInfo> _battleInfo = new global::System.Collections.Generic.List<PBBattleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="battleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBBattleInfo> battleInfo
    {
      get { return _battleInfo; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
