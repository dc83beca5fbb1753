/*
 * Carries eight required int fields at tags 1 to 8: scene_id, type, is_pass, user_time,
 * max_combox, star, money and boss_id. They are followed by a repeated list of PBMonsterCount
 * entries at tag 9. The scalars are always written as varints, even at zero, and the list adds one
 * nested message per element. protobuf-net writes members in tag order and keeps unrecognised
 * fields through the IExtensible hook.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SOutScene")]
  public partial class C2SOutScene : global::ProtoBuf.IExtensible
  {
    public C2SOutScene() {}
    
    private int _scene_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// An int, not a bool, so any value passes through unchanged; nothing here limits it to 0 or 1.
    /// </summary>
    private int _is_pass;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="is_pass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int is_pass
    {
      get { return _is_pass; }
      set { _is_pass = value; }
    }
    /// <summary>
    /// A plain varint: a value of 90 takes one byte, while 200 takes two (0xC8 0x01). Larger values
    /// cost a byte per extra seven bits.
    /// </summary>
    private int _user_time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="user_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int user_time
    {
      get { return _user_time; }
      set { _user_time = value; }
    }
    private int _max_combox;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="max_combox", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_combox
    {
      get { return _max_combox; }
      set { _max_combox = value; }
    }
    /// <summary>
    /// Required like the other scalars, so a star of 0 is still sent as the pair 0x30 0x00.
    /// </summary>
    private int _star;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    private int _boss_id;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }
    /// <summary>
    /// Tag 9 gives key byte 0x4A, and each entry is length-prefixed. Entries are appended on read,
    /// so merging into an instance that already holds entries grows the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBMonsterCount> _monsters = new global::System.Collections.Generic.List<PBMonsterCount>();
    [global::ProtoBuf.ProtoMember(9, Name="monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMonsterCount> monsters
    {
      get { return _monsters; }
    }
  
    /// <summary>
    /// Created lazily by GetExtensionObject when createIfMissing is true. It holds fields with tags
    /// outside 1 to 9, so a re-send keeps them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
