/*
 * Carries two longs, item_id and target_id, as required varint fields 1 and 2 of a protobuf-net
 * message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SUseItem")]
  public partial class C2SUseItem : global::ProtoBuf.IExtensible
  {
    public C2SUseItem() {}
    
    private long _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// target_id has no default and is always written, so a value of 0 still costs its key plus one
    /// byte.
    /// </summary>
    private long _target_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="target_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long target_id
    {
      get { return _target_id; }
      set { _target_id = value; }
    }
    /// <summary>
    /// Holds unread fields between deserializing and serializing.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
