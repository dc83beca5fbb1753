/*
 * Carries a sprite_id and a stirps value as a protobuf-net message; both are plain ints written as
 * required varints under keys 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSpriteStirps")]
  public partial class C2SSpriteStirps : global::ProtoBuf.IExtensible
  {
    public C2SSpriteStirps() {}
    
    private int _sprite_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sprite_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sprite_id
    {
      get { return _sprite_id; }
      set { _sprite_id = value; }
    }
    private int _stirps;
    /// <summary>
    /// TwosComplement encodes as an ordinary varint, so a stirps of 3 takes one byte while -1 takes
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stirps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stirps
    {
      get { return _stirps; }
      set { _stirps = value; }
    }
    /// <summary>
    /// Unknown fields read from the wire are kept here, so serializing the object again writes them
    /// back.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
