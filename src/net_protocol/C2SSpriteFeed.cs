/*
 * Holds a two-field protobuf-net message that pairs an int sprite_id with a long item_id. The
 * serializer reads and writes it through the public properties, and any fields this class does not
 * declare are carried along in the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSpriteFeed")]
  public partial class C2SSpriteFeed : global::ProtoBuf.IExtensible
  {
    public C2SSpriteFeed() {}
    
    private int _sprite_id;
    /// <summary>
    /// Field number 1 is the wire key. IsRequired makes the serializer write it even when it holds
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sprite_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sprite_id
    {
      get { return _sprite_id; }
      set { _sprite_id = value; }
    }
    private long _item_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
