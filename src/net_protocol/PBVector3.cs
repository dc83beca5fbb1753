/*
 * Carries a point as three required floats in fixed four-byte encoding, so every vector serializes
 * to exactly fifteen bytes: per axis, a one-byte key and four bytes of single-precision data.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBVector3")]
  public partial class PBVector3 : global::ProtoBuf.IExtensible
  {
    public PBVector3() {}
    
    /// <summary>
    /// FixedSize means 32-bit wire type 5, so x uses key 0x0D, y uses 0x15 and z uses 0x1D, and the
    /// encoded size does not vary with the value.
    /// </summary>
    private float _x;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return _x; }
      set { _x = value; }
    }
    private float _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y
    {
      get { return _y; }
      set { _y = value; }
    }
    private float _z;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z
    {
      get { return _z; }
      set { _z = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
