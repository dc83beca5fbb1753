/*
 * Carries the S2CPrayData entries of one message as repeated field 1, with each entry written as
 * its own length-delimited record in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangPrayList")]
  public partial class S2CGangPrayList : global::ProtoBuf.IExtensible
  {
    public S2CGangPrayList() {}
    
    /// <summary>
    /// The list is readonly and created up front, so deserialization appends into it and readers
    /// never see null; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CPrayData> _data = new global::System.Collections.Generic.List<S2CPrayData>();
    [global::ProtoBuf.ProtoMember(1, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CPrayData> data
    {
      get { return _data; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
