/*
 * Describes a player in a room as a protobuf message: a required nested PlayerAttr, the seat, the
 * isMaster and isReday values as ints, and optional life and maxLife. The two life fields are
 * skipped on the wire when zero and read back as zero when absent.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRoomPlayer")]
  public partial class PBRoomPlayer : global::ProtoBuf.IExtensible
  {
    public PBRoomPlayer() {}
    
    /// <summary>
    /// Unlike the seat messages, player is required here and has no initializer, so a new instance
    /// holds null until it is assigned or read.
    /// </summary>
    private PlayerAttr _player;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    private int _seat;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="seat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seat
    {
      get { return _seat; }
      set { _seat = value; }
    }
    private int _isMaster;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="isMaster", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isMaster
    {
      get { return _isMaster; }
      set { _isMaster = value; }
    }
    private int _isReday;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="isReday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isReday
    {
      get { return _isReday; }
      set { _isReday = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue are both zero, which makes an omitted life and a zero life
    /// the same after a round trip. A life of 1000 is written as key 0x28 followed by the two
    /// varint bytes 0xE8 0x07.
    /// </summary>
    private long _life = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long life
    {
      get { return _life; }
      set { _life = value; }
    }
    private long _maxLife = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="maxLife", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long maxLife
    {
      get { return _maxLife; }
      set { _maxLife = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
