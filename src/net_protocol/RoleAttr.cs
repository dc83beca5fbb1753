/*
 * Carries one role's attributes as a protobuf-net message of eighteen fields, tags 1 to 18, each a
 * bare backing field behind a getter and setter with no checks. Every field is marked required, so
 * protobuf-net writes all eighteen on every serialization, zeros and empty values included.
 * Integers use the TwosComplement varint encoding and strings are written as length-prefixed
 * UTF-8. Fields whose tags this class does not declare are kept in the extension object, so they
 * survive being read in and written back out.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="RoleAttr")]
  public partial class RoleAttr : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Parameterless so protobuf-net can create the instance before filling it from the stream;
    /// until then every field holds its C# default, 0 for numbers and null for strings.
    /// </summary>
    public RoleAttr() {}
    
    private long _role_id;
    /// <summary>
    /// Tag 1, not the property name, identifies this field on the wire: renaming the property is
    /// harmless, but changing the number breaks peers that still read tag 1. TwosComplement writes
    /// a plain varint, so an id of 300 takes two bytes while any negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Starts null, not empty, because no initializer is given, so code reading a freshly
    /// constructed instance must not assume a non-null name.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _prestige;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prestige
    {
      get { return _prestige; }
      set { _prestige = value; }
    }
    private int _occupation;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int occupation
    {
      get { return _occupation; }
      set { _occupation = value; }
    }
    /// <summary>
    /// exp is a long while the currencies below are int, so an exp above int.MaxValue (2147483647)
    /// fits here, but the same amount in coin or money would not.
    /// </summary>
    private long _exp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _coin;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int coin
    {
      get { return _coin; }
      set { _coin = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    private int _honor;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int honor
    {
      get { return _honor; }
      set { _honor = value; }
    }
    private int _godpower_piece;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="godpower_piece", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int godpower_piece
    {
      get { return _godpower_piece; }
      set { _godpower_piece = value; }
    }
    private int _stamina;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stamina
    {
      get { return _stamina; }
      set { _stamina = value; }
    }
    private int _rune_stone;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="rune_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rune_stone
    {
      get { return _rune_stone; }
      set { _rune_stone = value; }
    }
    private int _star_stone;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name="star_stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star_stone
    {
      get { return _star_stone; }
      set { _star_stone = value; }
    }
    private int _rune_bag_size;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="rune_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rune_bag_size
    {
      get { return _rune_bag_size; }
      set { _rune_bag_size = value; }
    }
    /// <summary>
    /// Held as one string and stored exactly as received, with no parsing or format check here; the
    /// same holds for open_battles and battle_award below.
    /// </summary>
    private string _open_scenes;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="open_scenes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string open_scenes
    {
      get { return _open_scenes; }
      set { _open_scenes = value; }
    }
    private string _open_battles;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name="open_battles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string open_battles
    {
      get { return _open_battles; }
      set { _open_battles = value; }
    }
    private int _godpower_bag_size;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name="godpower_bag_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int godpower_bag_size
    {
      get { return _godpower_bag_size; }
      set { _godpower_bag_size = value; }
    }
    private string _battle_award;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name="battle_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string battle_award
    {
      get { return _battle_award; }
      set { _battle_award = value; }
    }
    /// <summary>
    /// Holds fields read from the stream whose tags are not declared above, so they are written
    /// back out unchanged. It stays null until protobuf-net asks for it with createIfMissing true,
    /// and the explicit interface implementation keeps the method off the class's public surface.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
