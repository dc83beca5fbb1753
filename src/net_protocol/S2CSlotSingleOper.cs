/*
 * Carries three required fields for protobuf-net: award_type, an int under tag 1; award_count, a
 * long under tag 2; and is_continue, a bool under tag 3. Each is written on every serialization,
 * zero and false included.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotSingleOper")]
  public partial class S2CSlotSingleOper : global::ProtoBuf.IExtensible
  {
    public S2CSlotSingleOper() {}
    
    private int _award_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="award_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int award_type
    {
      get { return _award_type; }
      set { _award_type = value; }
    }
    /// <summary>
    /// This is a long varint, so counts above 2147483647 fit without wrapping.
    /// </summary>
    private long _award_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="award_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long award_count
    {
      get { return _award_count; }
      set { _award_count = value; }
    }
    /// <summary>
    /// A bool goes out as a varint 0 or 1, so true under tag 3 is the bytes 0x18 0x01.
    /// </summary>
    private bool _is_continue;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="is_continue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_continue
    {
      get { return _is_continue; }
      set { _is_continue = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
