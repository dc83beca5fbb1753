/*
 * Names the two wire values 1 and 2 of a protobuf enum; 0, the default of the type, names no
 * member.
 */
namespace net_protocol {

  [global::ProtoBuf.ProtoContract(Name="OperateRoomSeatEnum")]
  public enum OperateRoomSeatEnum
  {
      
    [global::ProtoBuf.ProtoEnum(Name="P_OPERATE_ROOM_SEAT_OPEN", Value=1)]
    P_OPERATE_ROOM_SEAT_OPEN = 1,
      
    [global::ProtoBuf.ProtoEnum(Name="P_OPERATE_ROOM_SEAT_CLOSE", Value=2)]
    P_OPERATE_ROOM_SEAT_CLOSE = 2
  }
  
}
