/*
 * Describes one seat of a room as a protobuf message: required seat, isMaster and state ints, plus
 * an optional nested PlayerAttr. Here seat is tag 1 and player is tag 2, the reverse of the room
 * player message, so bytes written by one type do not map field for field onto the other.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRooomPlayer")]
  public partial class PBRooomPlayer : global::ProtoBuf.IExtensible
  {
    public PBRooomPlayer() {}
    
    private int _seat;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="seat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seat
    {
      get { return _seat; }
      set { _seat = value; }
    }
    /// <summary>
    /// Skipped on the wire while null, so an empty seat carries only its three integers and reads
    /// back with player null.
    /// </summary>
    private PlayerAttr _player = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    private int _isMaster;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="isMaster", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isMaster
    {
      get { return _isMaster; }
      set { _isMaster = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
