/*
 * Sends room_id, seat_id and state as required varint fields 1 to 3. The serializer emits them in
 * ascending field order, and a reader matches them by field number rather than by position.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SPveOperateRoomSeat")]
  public partial class C2SPveOperateRoomSeat : global::ProtoBuf.IExtensible
  {
    public C2SPveOperateRoomSeat() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    private int _seat_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="seat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seat_id
    {
      get { return _seat_id; }
      set { _seat_id = value; }
    }
    /// <summary>
    /// Encoded with tag 0x18, so state 2 becomes 0x18 0x02. Because the field is required, a state
    /// of 0 is sent as 0x18 0x00 rather than left out.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
