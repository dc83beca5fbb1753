/*
 * Carries a required int status, a repeated int slot list and three optional ints, first_add,
 * second_add and third_add, as a protobuf-net contract. The optional ones are left off the wire
 * while they hold 0, and a reader that sees no such tag keeps the 0 its field starts with, so 0
 * and absent mean the same.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSlotMachineStatus")]
  public partial class S2CSlotMachineStatus : global::ProtoBuf.IExtensible
  {
    public S2CSlotMachineStatus() {}
    
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// The list is not packed: each int goes out as its own tag-2 key and varint, so a list holding
    /// 3 and 7 becomes 0x10 0x03 0x10 0x07.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _slot = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> slot
    {
      get { return _slot; }
    }
  
    /// <summary>
    /// The DefaultValue of 0 is what lets the serializer skip this field. The field initializer
    /// must match it, or a decoded message without tag 3 would disagree with what the sender held.
    /// </summary>
    private int _first_add = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="first_add", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int first_add
    {
      get { return _first_add; }
      set { _first_add = value; }
    }
    private int _second_add = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="second_add", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second_add
    {
      get { return _second_add; }
      set { _second_add = value; }
    }
    private int _third_add = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="third_add", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int third_add
    {
      get { return _third_add; }
      set { _third_add = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
