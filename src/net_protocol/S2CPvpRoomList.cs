/*
 * Returns a page of PVP rooms. A required int index comes first as field 1, then the rooms as
 * repeated field 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPvpRoomList")]
  public partial class S2CPvpRoomList : global::ProtoBuf.IExtensible
  {
    public S2CPvpRoomList() {}
    
    private int _index;
    /// <summary>
    /// index is written even when zero, so a receiver always gets it; this class does not define
    /// what it counts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private readonly global::System.Collections.Generic.List<PBPvpRoom> _rooms = new global::System.Collections.Generic.List<PBPvpRoom>();
    /// <summary>
    /// The rooms are appended in wire order during deserialization; an empty page sends only the
    /// index.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPvpRoom> rooms
    {
      get { return _rooms; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
