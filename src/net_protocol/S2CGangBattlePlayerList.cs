/*
 * Holds a repeated list of PlayerAttr entries as a protobuf-net message. Its only field is tag 1,
 * with each entry nested as a length-delimited item.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattlePlayerList")]
  public partial class S2CGangBattlePlayerList : global::ProtoBuf.IExtensible
  {
    public S2CGangBattlePlayerList() {}
    
    /// <summary>
    /// Readonly and pre-built, so a received message with no players still gives an empty, non-null
    /// list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerAttr> _player = new global::System.Collections.Generic.List<PlayerAttr>();
    [global::ProtoBuf.ProtoMember(1, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerAttr> player
    {
      get { return _player; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
