/*
 * Reports a quest's state as a protobuf message with a required quest_id and state and an optional
 * level.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBQuestState")]
  public partial class PBQuestState : global::ProtoBuf.IExtensible
  {
    public PBQuestState() {}
    
    private int _quest_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="quest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quest_id
    {
      get { return _quest_id; }
      set { _quest_id = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue both use zero, so protobuf-net skips level when it is zero,
    /// and a reader that sees no tag 3 keeps it at zero. If only one of the two defaults were
    /// changed, a zero level would no longer round-trip.
    /// </summary>
    private int _level = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
