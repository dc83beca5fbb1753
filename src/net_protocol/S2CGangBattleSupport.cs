/*
 * Ties a PBGang to a support number and a repeated list of supporter role ids as a protobuf-net
 * message. S2CGangBattleSupportList repeats it for several gangs.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattleSupport")]
  public partial class S2CGangBattleSupport : global::ProtoBuf.IExtensible
  {
    public S2CGangBattleSupport() {}
    
    private PBGang _gang;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGang gang
    {
      get { return _gang; }
      set { _gang = value; }
    }
    /// <summary>
    /// Nothing in this class ties supportNum to supporter_role_id.Count. The two travel as separate
    /// fields and can differ.
    /// </summary>
    private int _supportNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="supportNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int supportNum
    {
      get { return _supportNum; }
      set { _supportNum = value; }
    }
    /// <summary>
    /// The list is not packed, so each id is written as its own tag-3 key and varint. Three ids
    /// therefore cost three keys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _supporter_role_id = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(3, Name="supporter_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> supporter_role_id
    {
      get { return _supporter_role_id; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
