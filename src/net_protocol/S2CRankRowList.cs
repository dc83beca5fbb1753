/*
 * Holds the rows of one ranking as repeated field 1, with each S2CRankRowData written as its own
 * length-delimited record.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRankRowList")]
  public partial class S2CRankRowList : global::ProtoBuf.IExtensible
  {
    public S2CRankRowList() {}
    
    /// <summary>
    /// Row order is kept as sent; an empty ranking writes no bytes for this field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CRankRowData> _rank_rows = new global::System.Collections.Generic.List<S2CRankRowData>();
    [global::ProtoBuf.ProtoMember(1, Name="rank_rows", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CRankRowData> rank_rows
    {
      get { return _rank_rows; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
