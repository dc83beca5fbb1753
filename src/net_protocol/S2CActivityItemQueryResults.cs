/*
 * Batches S2CActivityItemQueryResult rows under repeated tag 1, each written as its own
 * length-prefixed entry. With zero rows nothing is written for the field, and a reader sees an
 * empty list. The list has no setter and is filled by adding.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CActivityItemQueryResults")]
  public partial class S2CActivityItemQueryResults : global::ProtoBuf.IExtensible
  {
    public S2CActivityItemQueryResults() {}
    
    private readonly global::System.Collections.Generic.List<S2CActivityItemQueryResult> _results = new global::System.Collections.Generic.List<S2CActivityItemQueryResult>();
    [global::ProtoBuf.ProtoMember(1, Name="results", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CActivityItemQueryResult> results
    {
      get { return _results; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
