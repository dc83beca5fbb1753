/// <summary>
/// What the room screen (RoomSceneController.Status) is showing: the room list, a room picked in
/// the list, the create-room step, the inside of a room, or a room whose fight has started.
/// Only the client uses these; the server's room states are net_protocol.RoomStatusEnum.
/// </summary>
public enum RoomStatusEnum
{
    ROOM_STATE_HALL = 0,
    ROOM_STATE_SELECT = 1,
    ROOM_STATE_CREATE_ROOM = 2,
    ROOM_STATE_ROOM = 3,
    ROOM_STATE_START = 4,
}
