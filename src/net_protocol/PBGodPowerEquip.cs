/*
 * Groups an open_size, a group and a repeated list of PBGodPowerAttribute entries into one
 * protobuf-net message. The serializer fills the list in place, and each attribute carries its own
 * group field besides this one.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGodPowerEquip")]
  public partial class PBGodPowerEquip : global::ProtoBuf.IExtensible
  {
    public PBGodPowerEquip() {}
    
    /// <summary>
    /// open_size is a plain int; nothing here limits godPowerAttr to that many entries.
    /// </summary>
    private int _open_size;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="open_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int open_size
    {
      get { return _open_size; }
      set { _open_size = value; }
    }
    private int _group;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    /// <summary>
    /// Never null and never reassigned. One entry is appended per field 3 record, so reusing an
    /// instance accumulates entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGodPowerAttribute> _godPowerAttr = new global::System.Collections.Generic.List<PBGodPowerAttribute>();
    [global::ProtoBuf.ProtoMember(3, Name="godPowerAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGodPowerAttribute> godPowerAttr
    {
      get { return _godPowerAttr; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
