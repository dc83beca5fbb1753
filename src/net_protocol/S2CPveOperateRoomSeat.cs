/*
 * Reports a seat id with a state value, both required ints written as plain varints.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveOperateRoomSeat")]
  public partial class S2CPveOperateRoomSeat : global::ProtoBuf.IExtensible
  {
    public S2CPveOperateRoomSeat() {}
    
    private int _seat_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="seat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seat_id
    {
      get { return _seat_id; }
      set { _seat_id = value; }
    }
    private int _state;
    /// <summary>
    /// This class does not define what the state values mean; any int round-trips unchanged, and a
    /// negative one takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
