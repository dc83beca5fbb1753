/*
 * Sends a command string plus a list of string parameters as a protobuf-net message. The command
 * is field 1, and each parameter becomes one repeated field 2 entry, written in list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2STestMsg")]
  public partial class C2STestMsg : global::ProtoBuf.IExtensible
  {
    public C2STestMsg() {}
    
    private string _command;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="command", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string command
    {
      get { return _command; }
      set { _command = value; }
    }
    /// <summary>
    /// The list is created once and has no setter, so it is never null. Deserializing appends the
    /// parsed entries to it, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _command_params = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name="command_params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> command_params
    {
      get { return _command_params; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
