/*
 * Pairs an npc_id with a dialog_id as required protobuf-net varint fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SNpcDialogMessage")]
  public partial class C2SNpcDialogMessage : global::ProtoBuf.IExtensible
  {
    public C2SNpcDialogMessage() {}
    
    private int _npc_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="npc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npc_id
    {
      get { return _npc_id; }
      set { _npc_id = value; }
    }
    /// <summary>
    /// Written even when 0, because it is required. A message with npc_id 12 and dialog_id 300
    /// serializes as 0x08 0x0C 0x10 0xAC 0x02, five bytes.
    /// </summary>
    private int _dialog_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="dialog_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dialog_id
    {
      get { return _dialog_id; }
      set { _dialog_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
