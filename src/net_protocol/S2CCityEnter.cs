/*
 * Pairs an int map_id, required tag 1, with a repeated list of PlayerAttr entries at tag 2. The
 * list is readonly and has no setter, so callers add players to it before sending, and
 * deserialization fills it in wire order. An absent list reads back as empty.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CCityEnter")]
  public partial class S2CCityEnter : global::ProtoBuf.IExtensible
  {
    public S2CCityEnter() {}
    
    private int _map_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int map_id
    {
      get { return _map_id; }
      set { _map_id = value; }
    }
    private readonly global::System.Collections.Generic.List<PlayerAttr> _player_attrs = new global::System.Collections.Generic.List<PlayerAttr>();
    [global::ProtoBuf.ProtoMember(2, Name="player_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerAttr> player_attrs
    {
      get { return _player_attrs; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
