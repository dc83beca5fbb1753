/*
 * Reports a role_id and a damage figure as two required varint fields of a protobuf-net message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBBattleInfo")]
  public partial class PBBattleInfo : global::ProtoBuf.IExtensible
  {
    public PBBattleInfo() {}
    
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// damage is a 32-bit int and the setter does no clamping, so any total beyond int.MaxValue
    /// must be handled before it is assigned.
    /// </summary>
    private int _damage;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int damage
    {
      get { return _damage; }
      set { _damage = value; }
    }
    /// <summary>
    /// Stores unknown fields.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
