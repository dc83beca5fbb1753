/*
 * Carries a repeated list of PBGang entries under tag 1 as a protobuf-net message, with each gang
 * nested as a length-delimited item.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangList")]
  public partial class S2CGangList : global::ProtoBuf.IExtensible
  {
    public S2CGangList() {}
    
    /// <summary>
    /// Created with the object and only changed in place, so an empty response still yields an
    /// empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGang> _gang = new global::System.Collections.Generic.List<PBGang>();
    [global::ProtoBuf.ProtoMember(1, Name="gang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGang> gang
    {
      get { return _gang; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
