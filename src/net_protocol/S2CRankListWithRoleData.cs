/*
 * Combines a full ranking with the position of the viewing role. It carries a nested S2CRankData,
 * two required ints for the role's index and value, and an optional extra row list.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRankListWithRoleData")]
  public partial class S2CRankListWithRoleData : global::ProtoBuf.IExtensible
  {
    public S2CRankListWithRoleData() {}
    
    private S2CRankData _rank_data;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CRankData rank_data
    {
      get { return _rank_data; }
      set { _rank_data = value; }
    }
    private int _role_rank_index;
    /// <summary>
    /// The role's index and value are always written, even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_rank_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_rank_index
    {
      get { return _role_rank_index; }
      set { _role_rank_index = value; }
    }
    private int _role_rank_value;
    /// <summary>
    /// role_rank_value is a 32-bit int, whereas S2CRankRowData.rank_value is a long, so it holds
    /// values only up to 2,147,483,647.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_rank_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_rank_value
    {
      get { return _role_rank_value; }
      set { _role_rank_value = value; }
    }
    /// <summary>
    /// Because it is optional with a null default, protobuf-net skips it when null; a message
    /// without field 4 reads back as null.
    /// </summary>
    private S2CRankRowList _rank_data_extra = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="rank_data_extra", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CRankRowList rank_data_extra
    {
      get { return _rank_data_extra; }
      set { _rank_data_extra = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
