/*
 * Wraps a single int as required field 1 so that a lone number can travel as a full protobuf-net
 * message.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBInt")]
  public partial class PBInt : global::ProtoBuf.IExtensible
  {
    public PBInt() {}
    
    /// <summary>
    /// A value of 5 encodes as two bytes: the key for field 1 followed by the varint 5.
    /// </summary>
    private int _int_value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="int_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int int_value
    {
      get { return _int_value; }
      set { _int_value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
