/*
 * Sends a required position and role_id, plus an optional gang_id under tag 3. The optional field
 * behaves differently on the wire: protobuf-net skips it whenever it equals its DefaultValue.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGangAppoint")]
  public partial class C2SGangAppoint : global::ProtoBuf.IExtensible
  {
    public C2SGangAppoint() {}
    
    private int _position;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    private long _role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// With IsRequired false and a DefaultValue of 0, a gang_id of 0 is never written and the
    /// reader falls back to 0. Any nonzero id, say 5, goes out as 0x18 0x05.
    /// </summary>
    private long _gang_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
