/*
 * Carries two required int fields, slot under tag 1 and op_code under tag 2, which protobuf-net
 * reads and writes as varints. Because both are required, the serializer writes both tags every
 * time, and a 0 is sent explicitly rather than left out.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotMachineNew")]
  public partial class S2CSlotMachineNew : global::ProtoBuf.IExtensible
  {
    public S2CSlotMachineNew() {}
    
    private int _slot;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }
    /// <summary>
    /// An op_code of 2 encodes as 0x10 0x02.
    /// </summary>
    private int _op_code;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="op_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int op_code
    {
      get { return _op_code; }
      set { _op_code = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
