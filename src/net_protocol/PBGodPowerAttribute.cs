/*
 * Holds one entry of PBGodPowerEquip.godPowerAttr as five required int fields: powerId, exp,
 * level, group and pos. Each entry carries its own group and pos alongside the group field of the
 * containing PBGodPowerEquip.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGodPowerAttribute")]
  public partial class PBGodPowerAttribute : global::ProtoBuf.IExtensible
  {
    public PBGodPowerAttribute() {}
    
    private int _powerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="powerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerId
    {
      get { return _powerId; }
      set { _powerId = value; }
    }
    private int _exp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// level and exp are independent ints; nothing here derives one from the other.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _group;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    /// <summary>
    /// pos is field 5, the last key. All five fields are written even when 0, so an all-default
    /// entry still costs ten bytes.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
