/*
 * Holds a repeated list of PBQuestState items under tag 1 as a protobuf-net message. Unknown tags
 * are kept through the IExtensible extension object.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDailyQuest")]
  public partial class S2CDailyQuest : global::ProtoBuf.IExtensible
  {
    public S2CDailyQuest() {}
    
    /// <summary>
    /// Merging a message into an existing instance appends to the quests already here rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBQuestState> _quests = new global::System.Collections.Generic.List<PBQuestState>();
    [global::ProtoBuf.ProtoMember(1, Name="quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBQuestState> quests
    {
      get { return _quests; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
