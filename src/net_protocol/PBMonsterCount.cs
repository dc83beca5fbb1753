/*
 * Pairs a monster_id with a count as a two-field protobuf message; both are required and so always
 * written, even when zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBMonsterCount")]
  public partial class PBMonsterCount : global::ProtoBuf.IExtensible
  {
    public PBMonsterCount() {}
    
    private int _monster_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="monster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int monster_id
    {
      get { return _monster_id; }
      set { _monster_id = value; }
    }
    /// <summary>
    /// As a two's-complement varint, a negative count is sign-extended and takes ten bytes, while a
    /// count of 5 takes one.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
