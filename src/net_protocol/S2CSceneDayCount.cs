/*
 * Serves as a protobuf-net contract with one repeated field, scene_day_count under tag 1, holding
 * PBCount messages. The list is created with the object and never replaced, so decoding into a
 * fresh instance starts from zero items and adds one item per tag-1 entry read.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSceneDayCount")]
  public partial class S2CSceneDayCount : global::ProtoBuf.IExtensible
  {
    public S2CSceneDayCount() {}
    
    private readonly global::System.Collections.Generic.List<PBCount> _scene_day_count = new global::System.Collections.Generic.List<PBCount>();
    [global::ProtoBuf.ProtoMember(1, Name="scene_day_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCount> scene_day_count
    {
      get { return _scene_day_count; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
