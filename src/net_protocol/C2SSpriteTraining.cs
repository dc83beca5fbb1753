/*
 * Serializes a sprite_id and an int type as protobuf fields 1 and 2. type is a raw int, so this
 * class does not check which values it may take.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SSpriteTraining")]
  public partial class C2SSpriteTraining : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates an instance through this parameterless constructor before it fills in
    /// the fields.
    /// </summary>
    public C2SSpriteTraining() {}
    
    private int _sprite_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sprite_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sprite_id
    {
      get { return _sprite_id; }
      set { _sprite_id = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
