/*
 * Wraps a repeated list of PBAchievement entries as one protobuf-net message under tag 1. The list
 * is created once and exposed without a setter, so protobuf-net fills it by adding items. An empty
 * list writes nothing and reads back as an empty list, never null.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAchievements")]
  public partial class S2CAchievements : global::ProtoBuf.IExtensible
  {
    public S2CAchievements() {}
    
    private readonly global::System.Collections.Generic.List<PBAchievement> _achievements = new global::System.Collections.Generic.List<PBAchievement>();
    [global::ProtoBuf.ProtoMember(1, Name="achievements", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAchievement> achievements
    {
      get { return _achievements; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
