/*
 * Carries any number of PBRooom messages under tag 1 for protobuf-net. The readonly list starts
 * empty, decoded items are appended to it in wire order, and unrecognised fields survive a round
 * trip through the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoooms")]
  public partial class S2CRoooms : global::ProtoBuf.IExtensible
  {
    public S2CRoooms() {}
    
    private readonly global::System.Collections.Generic.List<PBRooom> _rooms = new global::System.Collections.Generic.List<PBRooom>();
    [global::ProtoBuf.ProtoMember(1, Name="rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRooom> rooms
    {
      get { return _rooms; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
