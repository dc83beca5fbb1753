/*
 * Carries a repeated list of PBDayCount entries as a protobuf-net message whose only field is tag
 * 1.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CDayCount")]
  public partial class S2CDayCount : global::ProtoBuf.IExtensible
  {
    public S2CDayCount() {}
    
    /// <summary>
    /// This list is never null. A message received without tag 1 leaves it empty rather than unset,
    /// so callers can iterate it without a null check.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBDayCount> _day_count = new global::System.Collections.Generic.List<PBDayCount>();
    [global::ProtoBuf.ProtoMember(1, Name="day_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBDayCount> day_count
    {
      get { return _day_count; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
