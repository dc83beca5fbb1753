/*
 * Sends the id of the room being entered and its seat list. The id is required field 1, and each
 * PBPveRoomSeat follows as its own field-2 record.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveEnterRoom")]
  public partial class S2CPveEnterRoom : global::ProtoBuf.IExtensible
  {
    public S2CPveEnterRoom() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    /// <summary>
    /// The seats are kept in the order they were sent; an empty list writes nothing, so a room with
    /// no seats sends only field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBPveRoomSeat> _room_seats = new global::System.Collections.Generic.List<PBPveRoomSeat>();
    [global::ProtoBuf.ProtoMember(2, Name="room_seats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPveRoomSeat> room_seats
    {
      get { return _room_seats; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
