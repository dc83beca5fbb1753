/*
 * Sends a group and slot pair as required protobuf-net varint fields 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGodPowerEquip")]
  public partial class C2SGodPowerEquip : global::ProtoBuf.IExtensible
  {
    public C2SGodPowerEquip() {}
    
    /// <summary>
    /// Both values start at 0 from the empty constructor and are written even then, so an unset
    /// pair reads back as group 0, slot 0.
    /// </summary>
    private int _group;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    private int _slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
