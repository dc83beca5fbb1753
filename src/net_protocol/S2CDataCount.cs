/*
 * Wraps the repeated PBCount entries of tag 1 as a protobuf-net message. Each entry goes on the
 * wire as a separate length-delimited item, in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDataCount")]
  public partial class S2CDataCount : global::ProtoBuf.IExtensible
  {
    public S2CDataCount() {}
    
    /// <summary>
    /// The getter hands back this same list, so callers fill or clear it in place. There is no
    /// setter to swap it for another list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBCount> _data_count = new global::System.Collections.Generic.List<PBCount>();
    [global::ProtoBuf.ProtoMember(1, Name="data_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCount> data_count
    {
      get { return _data_count; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
