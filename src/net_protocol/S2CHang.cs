/*
 * Describes one hang session for a scene. Five required ints come first (scene, two counts,
 * interval, remaining time), followed by repeated award and monster-count entries. The scalars are
 * always written. The two lists are written only when non-empty, and they are filled by appending
 * during deserialization.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CHang")]
  public partial class S2CHang : global::ProtoBuf.IExtensible
  {
    public S2CHang() {}
    
    private int _scene_id;
    /// <summary>
    /// scene_id is field 1 with wire type varint, so its key byte is 0x08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private int _total_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }
    private int _action_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="action_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int action_count
    {
      get { return _action_count; }
      set { _action_count = value; }
    }
    /// <summary>
    /// This class sets no unit for interval or left_time; both travel as plain signed ints.
    /// </summary>
    private int _interval;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="interval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interval
    {
      get { return _interval; }
      set { _interval = value; }
    }
    private int _left_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time
    {
      get { return _left_time; }
      set { _left_time = value; }
    }
    /// <summary>
    /// Each award becomes one length-delimited field-6 record with key 0x32, and list order is
    /// kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBHangAward> _awards = new global::System.Collections.Generic.List<PBHangAward>();
    [global::ProtoBuf.ProtoMember(6, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBHangAward> awards
    {
      get { return _awards; }
    }
  
    /// <summary>
    /// Field 7 (key 0x3A) works the same way. Reading into an instance that already holds monsters
    /// appends to them instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBMonsterCount> _monsters = new global::System.Collections.Generic.List<PBMonsterCount>();
    [global::ProtoBuf.ProtoMember(7, Name="monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMonsterCount> monsters
    {
      get { return _monsters; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
