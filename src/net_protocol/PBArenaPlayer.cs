/*
 * Pairs an int order with a nested PlayerAttr message, both required, as fields 1 and 2 of a
 * protobuf-net message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBArenaPlayer")]
  public partial class PBArenaPlayer : global::ProtoBuf.IExtensible
  {
    public PBArenaPlayer() {}
    
    private int _order;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int order
    {
      get { return _order; }
      set { _order = value; }
    }
    private PlayerAttr _player;
    /// <summary>
    /// The nested message is written as a length-prefixed block inside this one, so its size is
    /// counted before its bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
