/*
 * Holds one condition as a protobuf-net message: an int type and three parameters. param1 is a
 * long and param2 an int, both required, while param3 is optional. How the parameters are read
 * depends on type, which this class does not interpret.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBCondition")]
  public partial class PBCondition : global::ProtoBuf.IExtensible
  {
    public PBCondition() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private long _param1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long param1
    {
      get { return _param1; }
      set { _param1 = value; }
    }
    private int _param2;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="param2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int param2
    {
      get { return _param2; }
      set { _param2 = value; }
    }
    /// <summary>
    /// param3 follows the optional-default rule: a 0 is left off the wire and a missing field
    /// deserializes to 0, so senders can omit it.
    /// </summary>
    private int _param3 = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="param3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int param3
    {
      get { return _param3; }
      set { _param3 = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
