/*
 * Carries a required long session under tag 1 and two required PBVector3 messages, position under
 * tag 2 and direction under tag 3, as a protobuf-net contract. The vectors are nested
 * length-prefixed messages and are null on a fresh instance until assigned.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CWalkStopNotify")]
  public partial class S2CWalkStopNotify : global::ProtoBuf.IExtensible
  {
    public S2CWalkStopNotify() {}
    
    /// <summary>
    /// This is a 64-bit varint, so a session of 1 encodes as 0x08 0x01 and large ids keep all their
    /// bits.
    /// </summary>
    private long _session;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="session", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long session
    {
      get { return _session; }
      set { _session = value; }
    }
    private PBVector3 _position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBVector3 position
    {
      get { return _position; }
      set { _position = value; }
    }
    private PBVector3 _direction;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBVector3 direction
    {
      get { return _direction; }
      set { _direction = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
