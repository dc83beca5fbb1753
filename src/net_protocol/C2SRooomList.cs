/*
 * Asks for rooms by dest_id and room_type, both required int varints. The field numbers are
 * reversed relative to C2SRooomEnter: here dest_id is field 1 and room_type is field 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SRooomList")]
  public partial class C2SRooomList : global::ProtoBuf.IExtensible
  {
    public C2SRooomList() {}
    
    private int _dest_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="dest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dest_id
    {
      get { return _dest_id; }
      set { _dest_id = value; }
    }
    /// <summary>
    /// Tag 0x10; room_type 3 encodes as 0x10 0x03, and a room_type of 0 is still written.
    /// </summary>
    private int _room_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="room_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_type
    {
      get { return _room_type; }
      set { _room_type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
