/*
 * Carries two required ints, success under tag 1 and monster_id under tag 2, both as varints.
 * Success is an int rather than a bool, so any value the sender puts there arrives unchanged, and
 * both fields are written even when they are 0.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSoulChallengeEnd")]
  public partial class S2CSoulChallengeEnd : global::ProtoBuf.IExtensible
  {
    public S2CSoulChallengeEnd() {}
    
    private int _success;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="success", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int success
    {
      get { return _success; }
      set { _success = value; }
    }
    /// <summary>
    /// A monster_id of 1 encodes as 0x10 0x01.
    /// </summary>
    private int _monster_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="monster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int monster_id
    {
      get { return _monster_id; }
      set { _monster_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
