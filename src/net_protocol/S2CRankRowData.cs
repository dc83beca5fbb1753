/*
 * One row of a ranking: a 64-bit object id, an int position, a display name and a 64-bit score.
 * All four are required.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRankRowData")]
  public partial class S2CRankRowData : global::ProtoBuf.IExtensible
  {
    public S2CRankRowData() {}
    
    private long _obj_id;
    /// <summary>
    /// obj_id is a long and is not limited to roles; nothing in this class says what kind of object
    /// it names.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="obj_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long obj_id
    {
      get { return _obj_id; }
      set { _obj_id = value; }
    }
    private int _rank_index;
    /// <summary>
    /// Nothing here links rank_index to the row's place in S2CRankRowList.rank_rows; the two can
    /// disagree.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_index
    {
      get { return _rank_index; }
      set { _rank_index = value; }
    }
    private string _obj_name;
    /// <summary>
    /// obj_name is sent as UTF-8 behind a length prefix, with key 0x1A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="obj_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string obj_name
    {
      get { return _obj_name; }
      set { _obj_name = value; }
    }
    private long _rank_value;
    /// <summary>
    /// rank_value is a long, so scores beyond the int range fit; for example 3,000,000,000 is sent
    /// as a five-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="rank_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long rank_value
    {
      get { return _rank_value; }
      set { _rank_value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
