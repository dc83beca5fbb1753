/*
 * Lists three seat states sent as protobuf enum values 0 to 2; the Value numbers, not the names,
 * travel on the wire, so renumbering a member breaks existing peers.
 */
namespace net_protocol {

  [global::ProtoBuf.ProtoContract(Name="RoomSeatStatusEnum")]
  public enum RoomSeatStatusEnum
  {
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_SEAT_STATE_EMPTY", Value=0)]
    ROOM_SEAT_STATE_EMPTY = 0,
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_SEAT_STATE_CLOSE", Value=1)]
    ROOM_SEAT_STATE_CLOSE = 1,
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_SEAT_STATE_READY", Value=2)]
    ROOM_SEAT_STATE_READY = 2
  }
  
}
