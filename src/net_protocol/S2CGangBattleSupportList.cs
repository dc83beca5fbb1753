/*
 * Wraps a repeated list of S2CGangBattleSupport messages under tag 1. S2CGangBattleTerritory
 * carries one of these as its optional gangSupportList, nesting gang, count and supporter ids two
 * levels deep.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleSupportList")]
  public partial class S2CGangBattleSupportList : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleSupportList() {}
    
    /// <summary>
    /// Never null. Each support entry becomes one length-delimited tag-1 item, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CGangBattleSupport> _gangSupport = new global::System.Collections.Generic.List<S2CGangBattleSupport>();
    [global::ProtoBuf.ProtoMember(1, Name="gangSupport", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGangBattleSupport> gangSupport
    {
      get { return _gangSupport; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
