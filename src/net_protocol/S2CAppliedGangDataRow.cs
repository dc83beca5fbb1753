/*
 * Pairs a long gang_id with an int add_time as required tags 1 and 2, each written even when 0.
 * Because add_time is a 32-bit int, whatever it counts cannot exceed 2147483647. Rows of this type
 * are gathered in S2CAppliedGangDataList.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAppliedGangDataRow")]
  public partial class S2CAppliedGangDataRow : global::ProtoBuf.IExtensible
  {
    public S2CAppliedGangDataRow() {}
    
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _add_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="add_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int add_time
    {
      get { return _add_time; }
      set { _add_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
