/*
 * Ties an int battle_id, required tag 1, to a repeated PBAward list at tag 2. The id is always
 * written, but the awards may be empty, in which case nothing is written for tag 2 and a reader
 * sees an empty list. Reading into a reused instance appends to the awards it already holds.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CBattleStarAward")]
  public partial class S2CBattleStarAward : global::ProtoBuf.IExtensible
  {
    public S2CBattleStarAward() {}
    
    private int _battle_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_id
    {
      get { return _battle_id; }
      set { _battle_id = value; }
    }
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(2, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
