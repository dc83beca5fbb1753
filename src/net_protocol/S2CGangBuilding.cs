/*
 * Describes one building as a protobuf-net message of three required fields: a category, a level
 * and a gang id. S2CGangBuildingInitData lists these, and S2CGangBuildingUpgrade nests a single
 * one.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBuilding")]
  public partial class S2CGangBuilding : global::ProtoBuf.IExtensible
  {
    public S2CGangBuilding() {}
    
    private int _building_category;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="building_category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int building_category
    {
      get { return _building_category; }
      set { _building_category = value; }
    }
    /// <summary>
    /// Required, so it is written even when the level is 0.
    /// </summary>
    private int _building_level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="building_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int building_level
    {
      get { return _building_level; }
      set { _building_level = value; }
    }
    /// <summary>
    /// Tag 3 is a long, so gang ids beyond the int range fit. As a varint, an id of 300 takes two
    /// bytes.
    /// </summary>
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
