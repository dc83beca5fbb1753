/*
 * Wraps a repeated list of S2CDonateData entries under tag 1 as a protobuf-net message. Each entry
 * carries its own amount, type and role_name.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangDonateList")]
  public partial class S2CGangDonateList : global::ProtoBuf.IExtensible
  {
    public S2CGangDonateList() {}
    
    /// <summary>
    /// Never null. Entries keep the order in which they were added or read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CDonateData> _data = new global::System.Collections.Generic.List<S2CDonateData>();
    [global::ProtoBuf.ProtoMember(1, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CDonateData> data
    {
      get { return _data; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
