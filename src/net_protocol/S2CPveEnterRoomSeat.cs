/*
 * Wraps a single PBPveRoomSeat as required field 1, written length-delimited under key 0x0A.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveEnterRoomSeat")]
  public partial class S2CPveEnterRoomSeat : global::ProtoBuf.IExtensible
  {
    public S2CPveEnterRoomSeat() {}
    
    private PBPveRoomSeat _room_seat;
    /// <summary>
    /// Holds one seat, unlike the list in S2CPveEnterRoom.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_seat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPveRoomSeat room_seat
    {
      get { return _room_seat; }
      set { _room_seat = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
