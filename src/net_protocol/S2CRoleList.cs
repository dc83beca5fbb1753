/*
 * Lists the account's roles as repeated field 1, one length-delimited PBRoleSummary per entry.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRoleList")]
  public partial class S2CRoleList : global::ProtoBuf.IExtensible
  {
    public S2CRoleList() {}
    
    /// <summary>
    /// The list is never null and starts empty; decoded summaries are appended in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRoleSummary> _roles = new global::System.Collections.Generic.List<PBRoleSummary>();
    [global::ProtoBuf.ProtoMember(1, Name="roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRoleSummary> roles
    {
      get { return _roles; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
