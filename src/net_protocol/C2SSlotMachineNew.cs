/*
 * Carries one required int op_code as varint field 1. protobuf-net always writes it, so a default
 * instance serializes to the two bytes 0x08 0x00.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSlotMachineNew")]
  public partial class C2SSlotMachineNew : global::ProtoBuf.IExtensible
  {
    public C2SSlotMachineNew() {}
    
    private int _op_code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="op_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int op_code
    {
      get { return _op_code; }
      set { _op_code = value; }
    }
    /// <summary>
    /// Filled by protobuf-net with any fields beyond field 1 found while reading.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
