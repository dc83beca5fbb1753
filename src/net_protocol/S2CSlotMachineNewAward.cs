/*
 * Carries three required values for protobuf-net: award_type as an int under tag 1, award_value as
 * a long under tag 2 and add_count as an int under tag 3. All three are varints, and all are
 * written even when zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotMachineNewAward")]
  public partial class S2CSlotMachineNewAward : global::ProtoBuf.IExtensible
  {
    public S2CSlotMachineNewAward() {}
    
    private int _award_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="award_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int award_type
    {
      get { return _award_type; }
      set { _award_type = value; }
    }
    /// <summary>
    /// This is a 64-bit varint, so values beyond the int range survive; 5000000000 needs 33 bits
    /// and takes five bytes after the key byte 0x10.
    /// </summary>
    private long _award_value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="award_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long award_value
    {
      get { return _award_value; }
      set { _award_value = value; }
    }
    /// <summary>
    /// Tag 3 gives the key byte 0x18 ahead of the varint.
    /// </summary>
    private int _add_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="add_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int add_count
    {
      get { return _add_count; }
      set { _add_count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
