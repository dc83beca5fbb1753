/*
 * Reports the end of a PVP room with an int win_type plus long prestige and honour amounts. All
 * three are required.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoomPvpEnd")]
  public partial class S2CRoomPvpEnd : global::ProtoBuf.IExtensible
  {
    public S2CRoomPvpEnd() {}
    
    private int _win_type;
    /// <summary>
    /// This class does not define what the win_type values mean; it carries any int.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="win_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_type
    {
      get { return _win_type; }
      set { _win_type = value; }
    }
    private long _prestige;
    /// <summary>
    /// prestige and honour are longs sent as plain varints, so 500 costs two bytes and a negative
    /// amount costs ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long prestige
    {
      get { return _prestige; }
      set { _prestige = value; }
    }
    private long _honour;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="honour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long honour
    {
      get { return _honour; }
      set { _honour = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
