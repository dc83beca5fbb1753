/*
 * Holds S2CAppliedGangDataRow entries as repeated tag 1, named gangData on the wire. The list has
 * no setter, so deserialization appends rows to it, keeping the order in which they appear in the
 * stream.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAppliedGangDataList")]
  public partial class S2CAppliedGangDataList : global::ProtoBuf.IExtensible
  {
    public S2CAppliedGangDataList() {}
    
    private readonly global::System.Collections.Generic.List<S2CAppliedGangDataRow> _gangData = new global::System.Collections.Generic.List<S2CAppliedGangDataRow>();
    [global::ProtoBuf.ProtoMember(1, Name="gangData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAppliedGangDataRow> gangData
    {
      get { return _gangData; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
