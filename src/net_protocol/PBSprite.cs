/*
 * Carries one sprite's record as a protobuf message: identifiers and counters as required varints,
 * plus a required nested PBSpriteTrainingValue. Every member is always written, so a serialized
 * sprite always holds eight fields.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBSprite")]
  public partial class PBSprite : global::ProtoBuf.IExtensible
  {
    public PBSprite() {}
    
    private int _sprite_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sprite_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sprite_id
    {
      get { return _sprite_id; }
      set { _sprite_id = value; }
    }
    private int _bag;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="bag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bag
    {
      get { return _bag; }
      set { _bag = value; }
    }
    /// <summary>
    /// exp is a 64-bit value, while experience under tag 4 is a 32-bit int. They are separate
    /// fields, and nothing in this class derives one from the other.
    /// </summary>
    private long _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _experience;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int experience
    {
      get { return _experience; }
      set { _experience = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// selected is an int rather than a bool; a value of 1 costs two bytes on the wire: key 0x30
    /// and value 0x01.
    /// </summary>
    private int _selected;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="selected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int selected
    {
      get { return _selected; }
      set { _selected = value; }
    }
    private int _advance_probability;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="advance_probability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int advance_probability
    {
      get { return _advance_probability; }
      set { _advance_probability = value; }
    }
    /// <summary>
    /// Has no initializer, so a new sprite holds null here until a PBSpriteTrainingValue is
    /// assigned or read. It is written under tag 8 as a length-prefixed nested message with key
    /// 0x42.
    /// </summary>
    private PBSpriteTrainingValue _trainingValue;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="trainingValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBSpriteTrainingValue trainingValue
    {
      get { return _trainingValue; }
      set { _trainingValue = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
