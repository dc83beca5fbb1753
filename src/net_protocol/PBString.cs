/*
 * Wraps a single string as a protobuf message so bare text can travel where a message is expected;
 * the value goes under tag 1 as length-delimited UTF-8 with key 0x0A.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBString")]
  public partial class PBString : global::ProtoBuf.IExtensible
  {
    public PBString() {}
    
    private string _str_value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="str_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string str_value
    {
      get { return _str_value; }
      set { _str_value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
