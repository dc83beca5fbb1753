/*
 * Carries a scene_id, a total_count and an auto_sell value as required varints, plus a repeated
 * list of PBCount entries under tag 4. The three scalars are always written, even at zero. The
 * list contributes one length-delimited entry per element and nothing when empty.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SHangBegin")]
  public partial class C2SHangBegin : global::ProtoBuf.IExtensible
  {
    public C2SHangBegin() {}
    
    private int _scene_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private int _total_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_count
    {
      get { return _total_count; }
      set { _total_count = value; }
    }
    /// <summary>
    /// An int rather than a bool, so any value is sent as given; 1 encodes as 0x18 0x01.
    /// </summary>
    private int _auto_sell;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="auto_sell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int auto_sell
    {
      get { return _auto_sell; }
      set { _auto_sell = value; }
    }
    /// <summary>
    /// Each PBCount is written as a nested message under key byte 0x22, in list order.
    /// Deserializing adds to this readonly list instead of replacing it, so reusing an instance
    /// needs a Clear first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBCount> _monster = new global::System.Collections.Generic.List<PBCount>();
    [global::ProtoBuf.ProtoMember(4, Name="monster", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCount> monster
    {
      get { return _monster; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
