/*
 * Carries PBArenaRecord entries as repeated tag 1, kept in the order they appear on the wire. The
 * list is created with the object and never replaced, so an absent field leaves it empty rather
 * than null.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CArenaRecords")]
  public partial class S2CArenaRecords : global::ProtoBuf.IExtensible
  {
    public S2CArenaRecords() {}
    
    private readonly global::System.Collections.Generic.List<PBArenaRecord> _records = new global::System.Collections.Generic.List<PBArenaRecord>();
    [global::ProtoBuf.ProtoMember(1, Name="records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArenaRecord> records
    {
      get { return _records; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
