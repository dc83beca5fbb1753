/*
 * Bundles two independent repeated lists into one protobuf-net message: S2CGangBuilding entries
 * under tag 1 and Skill entries under tag 2. Nothing links a skill to a building, and each list
 * keeps its own order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBuildingInitData")]
  public partial class S2CGangBuildingInitData : global::ProtoBuf.IExtensible
  {
    public S2CGangBuildingInitData() {}
    
    private readonly global::System.Collections.Generic.List<S2CGangBuilding> _building = new global::System.Collections.Generic.List<S2CGangBuilding>();
    [global::ProtoBuf.ProtoMember(1, Name="building", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGangBuilding> building
    {
      get { return _building; }
    }
  
    /// <summary>
    /// Readonly like the building list. Both lists are built with the object, so either may be
    /// empty but neither is null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
    [global::ProtoBuf.ProtoMember(2, Name="skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Skill> skills
    {
      get { return _skills; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
