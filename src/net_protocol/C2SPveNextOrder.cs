/*
 * Groups room_id, order_id and scene_id as required varint fields 1, 2 and 3 of one protobuf-net
 * message. Each is written on every send, so the smallest encoding, with all three zero, is six
 * bytes: 0x08 0x00 0x10 0x00 0x18 0x00.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPveNextOrder")]
  public partial class C2SPveNextOrder : global::ProtoBuf.IExtensible
  {
    public C2SPveNextOrder() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    private int _order_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int order_id
    {
      get { return _order_id; }
      set { _order_id = value; }
    }
    /// <summary>
    /// Field 3 uses tag byte 0x18; if it were renumbered, a peer reading field 3 would no longer
    /// see this value.
    /// </summary>
    private int _scene_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
