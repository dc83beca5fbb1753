/*
 * Wraps a single S2CGangBuilding as a required nested message under tag 1. The category, level and
 * gang id arrive in the same shape as the entries of S2CGangBuildingInitData.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBuildingUpgrade")]
  public partial class S2CGangBuildingUpgrade : global::ProtoBuf.IExtensible
  {
    public S2CGangBuildingUpgrade() {}
    
    private S2CGangBuilding _building;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="building", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public S2CGangBuilding building
    {
      get { return _building; }
      set { _building = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
