/*
 * Lists three room states numbered from 1, so default(RoomStatusEnum), which is 0, matches none of
 * the named members.
 */
namespace net_protocol {

  [global::ProtoBuf.ProtoContract(Name="RoomStatusEnum")]
  public enum RoomStatusEnum
  {
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_STATE_WAIT", Value=1)]
    ROOM_STATE_WAIT = 1,
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_STATE_FULL", Value=2)]
    ROOM_STATE_FULL = 2,
      
    [global::ProtoBuf.ProtoEnum(Name="ROOM_STATE_BEGIN", Value=3)]
    ROOM_STATE_BEGIN = 3
  }
  
}
