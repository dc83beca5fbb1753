/*
 * Records one arena result as a protobuf-net message of four required fields: an int type, the
 * order before and after, and an adversary string. The class does no comparison itself, so the
 * reader computes any change in order; for example, before_order 12 and order 9 give a difference
 * of 3.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBArenaRecord")]
  public partial class PBArenaRecord : global::ProtoBuf.IExtensible
  {
    public PBArenaRecord() {}
    
    /// <summary>
    /// type is a raw int with no enum tied to it here.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _before_order;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="before_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int before_order
    {
      get { return _before_order; }
      set { _before_order = value; }
    }
    private int _order;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int order
    {
      get { return _order; }
      set { _order = value; }
    }
    /// <summary>
    /// Written as length-delimited UTF-8 under key 4.
    /// </summary>
    private string _adversary;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="adversary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string adversary
    {
      get { return _adversary; }
      set { _adversary = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
