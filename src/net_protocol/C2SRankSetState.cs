/*
 * Pairs a rank_type with a state as required varint fields 1 and 2. protobuf-net writes both on
 * every send, so if only one is set, the other still goes out as 0.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SRankSetState")]
  public partial class C2SRankSetState : global::ProtoBuf.IExtensible
  {
    public C2SRankSetState() {}
    
    private int _rank_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rank_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank_type
    {
      get { return _rank_type; }
      set { _rank_type = value; }
    }
    /// <summary>
    /// Tag 0x10; state 1 gives 0x10 0x01, and a negative state takes ten value bytes.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
