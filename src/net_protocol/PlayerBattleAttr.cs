/*
 * Carries a player's battle numbers as one protobuf message of seventeen required fields: level as
 * an int and the rest as 64-bit longs. Every field is written on each serialization, so even an
 * all-zero block costs thirty-six bytes: fifteen fields with a one-byte key and one value byte,
 * plus tags 16 and 17 with two-byte keys and one value byte each. PlayerAttr nests it under tag 16
 * when set.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PlayerBattleAttr")]
  public partial class PlayerBattleAttr : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The parameterless constructor lets protobuf-net create an instance before filling it from
    /// the wire; each field keeps zero until its tag is read.
    /// </summary>
    public PlayerBattleAttr() {}
    
    /// <summary>
    /// level is the only 32-bit field and the others are long, so a value above 2147483647 fits in
    /// the others but not here, and assigning a long to level needs an explicit cast.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Values use plain two's-complement varints, so 1000 takes two bytes after the key, while any
    /// negative value takes ten; a life of -1 costs eleven bytes with its key.
    /// </summary>
    private long _life;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long life
    {
      get { return _life; }
      set { _life = value; }
    }
    private long _strength;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long strength
    {
      get { return _strength; }
      set { _strength = value; }
    }
    private long _intelligence;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="intelligence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long intelligence
    {
      get { return _intelligence; }
      set { _intelligence = value; }
    }
    private long _stunt;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="stunt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long stunt
    {
      get { return _stunt; }
      set { _stunt = value; }
    }
    private long _physics_attack;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="physics_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long physics_attack
    {
      get { return _physics_attack; }
      set { _physics_attack = value; }
    }
    private long _physics_defence;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="physics_defence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long physics_defence
    {
      get { return _physics_defence; }
      set { _physics_defence = value; }
    }
    private long _magic_attack;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="magic_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long magic_attack
    {
      get { return _magic_attack; }
      set { _magic_attack = value; }
    }
    private long _magic_defence;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="magic_defence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long magic_defence
    {
      get { return _magic_defence; }
      set { _magic_defence = value; }
    }
    private long _stunt_attack;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="stunt_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long stunt_attack
    {
      get { return _stunt_attack; }
      set { _stunt_attack = value; }
    }
    private long _stunt_defence;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="stunt_defence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long stunt_defence
    {
      get { return _stunt_defence; }
      set { _stunt_defence = value; }
    }
    private long _hit;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="hit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hit
    {
      get { return _hit; }
      set { _hit = value; }
    }
    private long _duck;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name="duck", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long duck
    {
      get { return _duck; }
      set { _duck = value; }
    }
    private long _crit;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="crit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long crit
    {
      get { return _crit; }
      set { _crit = value; }
    }
    private long _tenacity;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="tenacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long tenacity
    {
      get { return _tenacity; }
      set { _tenacity = value; }
    }
    /// <summary>
    /// From tag 16 on, keys take two bytes: brokenarmour uses 0x80 0x01 and ward uses 0x88 0x01,
    /// computed as tag &lt;&lt; 3 with wire type 0.
    /// </summary>
    private long _brokenarmour;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name="brokenarmour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long brokenarmour
    {
      get { return _brokenarmour; }
      set { _brokenarmour = value; }
    }
    private long _ward;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name="ward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long ward
    {
      get { return _ward; }
      set { _ward = value; }
    }
    /// <summary>
    /// Stores fields that this contract does not list, so they are written back unchanged when the
    /// object is serialized again; GetExtensionObject creates it only when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
