/*
 * Tags one ranking with an int rank_type and carries its rows in a nested S2CRankRowList. Both
 * fields are required.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRankData")]
  public partial class S2CRankData : global::ProtoBuf.IExtensible
  {
    public S2CRankData() {}
    
    private int _rank_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_type
    {
      get { return _rank_type; }
      set { _rank_type = value; }
    }
    private S2CRankRowList _rank_list;
    /// <summary>
    /// The rows travel inside a nested message, not directly as a repeated field here, so
    /// S2CRankListWithRoleData can reuse the same row type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CRankRowList rank_list
    {
      get { return _rank_list; }
      set { _rank_list = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
