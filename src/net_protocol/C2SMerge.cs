/*
 * Carries five required int fields as protobuf-net tags 1 to 5: from, to, src_id, dest_id and
 * group. All are plain varints. A message with every value under 128 is exactly ten bytes: one key
 * byte and one value byte each.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SMerge")]
  public partial class C2SMerge : global::ProtoBuf.IExtensible
  {
    public C2SMerge() {}
    
    /// <summary>
    /// from is a C# contextual keyword used only in query expressions, so it compiles as an
    /// ordinary identifier here.
    /// </summary>
    private int _from;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int from
    {
      get { return _from; }
      set { _from = value; }
    }
    private int _to;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int to
    {
      get { return _to; }
      set { _to = value; }
    }
    private int _src_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="src_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int src_id
    {
      get { return _src_id; }
      set { _src_id = value; }
    }
    private int _dest_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="dest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dest_id
    {
      get { return _dest_id; }
      set { _dest_id = value; }
    }
    /// <summary>
    /// Tag 5 gives key byte 0x28, so group 2 encodes as 0x28 0x02.
    /// </summary>
    private int _group;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
