/*
 * Pairs a rank with a rank_type as a small protobuf message, and PlayerAttr keeps a list of these.
 * Both fields are required, so each entry always carries two varints; the smallest encoding is
 * four bytes: keys 0x08 and 0x10, each followed by one value byte.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRank")]
  public partial class PBRank : global::ProtoBuf.IExtensible
  {
    public PBRank() {}
    
    private int _rank;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _rank_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_type
    {
      get { return _rank_type; }
      set { _rank_type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
