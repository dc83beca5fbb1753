/*
 * Carries three required ints, skill_id, level and pos, under tags 1 to 3, all plain varints
 * written even when 0. protobuf-net matches them by those tag numbers, so reordering or renaming
 * the properties keeps the wire format, but renumbering breaks it.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="Skill")]
  public partial class Skill : global::ProtoBuf.IExtensible
  {
    public Skill() {}
    
    private int _skill_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skill_id
    {
      get { return _skill_id; }
      set { _skill_id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// A pos of 2 encodes as 0x18 0x02, while a negative pos would take ten bytes after the key.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
