/*
 * Wraps a repeated list of PBConstellation entries as a protobuf-net message. Each entry is
 * written as its own length-delimited tag-1 item, in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CConstellation")]
  public partial class S2CConstellation : global::ProtoBuf.IExtensible
  {
    public S2CConstellation() {}
    
    /// <summary>
    /// The list is readonly and built with the object, so it is never null. Deserializing adds
    /// entries to it, and an empty list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBConstellation> _constellation = new global::System.Collections.Generic.List<PBConstellation>();
    [global::ProtoBuf.ProtoMember(1, Name="constellation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBConstellation> constellation
    {
      get { return _constellation; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
