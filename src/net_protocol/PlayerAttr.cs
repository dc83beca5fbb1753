/*
 * Gathers a player's profile into one protobuf message: required identity and progress ints,
 * optional ints, three repeated lists, and two optional nested messages for position and battle
 * attributes. Optional scalars are skipped when zero, nested messages when null and lists when
 * empty, so a sparse player costs little on the wire. role_id, name, level, vip, prestige and
 * occupation are required and written every time. Fields this contract does not list survive round
 * trips through the extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PlayerAttr")]
  public partial class PlayerAttr : global::ProtoBuf.IExtensible
  {
    public PlayerAttr() {}
    
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// Each optional int in this class pairs a zero initializer with DefaultValue(0). That pairing
    /// is what lets a skipped zero read back as zero, so changing only one side would change
    /// decoded values.
    /// </summary>
    private int _state = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Required and without an initializer, so it is null on a new instance until it is assigned or
    /// read.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _vip;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip
    {
      get { return _vip; }
      set { _vip = value; }
    }
    private int _prestige;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int prestige
    {
      get { return _prestige; }
      set { _prestige = value; }
    }
    private int _occupation;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int occupation
    {
      get { return _occupation; }
      set { _occupation = value; }
    }
    private int _body = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int body
    {
      get { return _body; }
      set { _body = value; }
    }
    private int _weapon = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="weapon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weapon
    {
      get { return _weapon; }
      set { _weapon = value; }
    }
    /// <summary>
    /// Read-only and created once, so callers add PBRank entries instead of replacing the list.
    /// Each entry goes out as its own length-prefixed message under tag 10 with key 0x52, and
    /// reading appends into the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRank> _rank_list = new global::System.Collections.Generic.List<PBRank>();
    [global::ProtoBuf.ProtoMember(10, Name="rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRank> rank_list
    {
      get { return _rank_list; }
    }
  
    private int _rank_state = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="rank_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_state
    {
      get { return _rank_state; }
      set { _rank_state = value; }
    }
    /// <summary>
    /// Holds ints that are not packed, so each element costs its own key 0x60 plus its varint; four
    /// sprite ids below 128 take eight bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _sprites = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(12, Name="sprites", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> sprites
    {
      get { return _sprites; }
    }
  
    private int _pvp_win = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="pvp_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pvp_win
    {
      get { return _pvp_win; }
      set { _pvp_win = value; }
    }
    private int _pvp_lose = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="pvp_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pvp_lose
    {
      get { return _pvp_lose; }
      set { _pvp_lose = value; }
    }
    /// <summary>
    /// The nested position is left out while null. When set, it adds a key byte and a length byte
    /// plus fifteen bytes for the three fixed floats, seventeen bytes in all.
    /// </summary>
    private PBVector3 _cityPosition = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="cityPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBVector3 cityPosition
    {
      get { return _cityPosition; }
      set { _cityPosition = value; }
    }
    /// <summary>
    /// Tag 16 is the first that needs a two-byte key, 0x82 0x01 from (16 &lt;&lt; 3) | 2 = 130, so
    /// battleAttr and the members after it each spend one more byte per entry than tags 1 to 15.
    /// </summary>
    private PlayerBattleAttr _battleAttr = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="battleAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerBattleAttr battleAttr
    {
      get { return _battleAttr; }
      set { _battleAttr = value; }
    }
    /// <summary>
    /// Follows the same pattern as rank_list: a fixed list of Skill messages, each written as its
    /// own tag-17 entry and appended to on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
    [global::ProtoBuf.ProtoMember(17, Name="skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Skill> skills
    {
      get { return _skills; }
    }
  
    /// <summary>
    /// An optional 64-bit value that is skipped when zero, so zero and absent cannot be told apart
    /// after decoding.
    /// </summary>
    private long _gang_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
