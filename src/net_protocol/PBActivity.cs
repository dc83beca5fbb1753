/*
 * A single-field protobuf-net message that holds an activity_id as required varint field 1.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBActivity")]
  public partial class PBActivity : global::ProtoBuf.IExtensible
  {
    public PBActivity() {}
    
    private int _activity_id;
    /// <summary>
    /// Because it is required, it is written even when 0, so it takes at least two bytes on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activity_id
    {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
