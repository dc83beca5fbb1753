/*
 * Shares the layout of PBGangBattleTerritoryBid, except that field 3 is an optional long
 * supporter_role_id instead of a required price. territory_id and gang_id are always written,
 * while gang and supporter_role_id are left off when they are null or 0.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangBattleTerritorySupport")]
  public partial class PBGangBattleTerritorySupport : global::ProtoBuf.IExtensible
  {
    public PBGangBattleTerritorySupport() {}
    
    private int _territory_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="territory_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int territory_id
    {
      get { return _territory_id; }
      set { _territory_id = value; }
    }
    /// <summary>
    /// Null by default, and still null after reading a message without field 2; gang_id is the
    /// field that is always present.
    /// </summary>
    private PBGang _gang = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang gang
    {
      get { return _gang; }
      set { _gang = value; }
    }
    /// <summary>
    /// A 0 here cannot be told apart from an omitted field, since DefaultValue 0 suppresses writing
    /// it and an absent field reads back as 0.
    /// </summary>
    private long _supporter_role_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="supporter_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long supporter_role_id
    {
      get { return _supporter_role_id; }
      set { _supporter_role_id = value; }
    }
    private long _gang_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
