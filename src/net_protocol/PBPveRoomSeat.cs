/*
 * Describes one seat as a protobuf message: an optional nested PlayerAttr, plus required status,
 * isMaster and order integers. The player is written only when set, so a seat with no player
 * travels as the three integers alone and reads back with player null.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBPveRoomSeat")]
  public partial class PBPveRoomSeat : global::ProtoBuf.IExtensible
  {
    public PBPveRoomSeat() {}
    
    /// <summary>
    /// The null initializer matches DefaultValue(null), so an unset player round-trips as null.
    /// </summary>
    private PlayerAttr _player = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// isMaster is carried as a plain int, not a bool; a value of 1 encodes as the single byte 0x01
    /// after key 0x18.
    /// </summary>
    private int _isMaster;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="isMaster", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isMaster
    {
      get { return _isMaster; }
      set { _isMaster = value; }
    }
    private int _order;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int order
    {
      get { return _order; }
      set { _order = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
