/*
 * Lists PVE rooms as repeated field 1, one length-delimited PBPveRoom per entry in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPveRoomList")]
  public partial class S2CPveRoomList : global::ProtoBuf.IExtensible
  {
    public S2CPveRoomList() {}
    
    /// <summary>
    /// The list is created once and never reassigned, so deserialization appends into it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBPveRoom> _rooms = new global::System.Collections.Generic.List<PBPveRoom>();
    [global::ProtoBuf.ProtoMember(1, Name="rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPveRoom> rooms
    {
      get { return _rooms; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
