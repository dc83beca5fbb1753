/*
 * Holds four required ints, grow and attr0 to attr2, as the nested training block of a sprite
 * message. All four are always written, so the smallest encoding is eight bytes, a one-byte key
 * and a one-byte value per field, which the parent then prefixes with its own key and a length of
 * 8.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBSpriteTrainingValue")]
  public partial class PBSpriteTrainingValue : global::ProtoBuf.IExtensible
  {
    public PBSpriteTrainingValue() {}
    
    private int _grow;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="grow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grow
    {
      get { return _grow; }
      set { _grow = value; }
    }
    /// <summary>
    /// A negative attribute is sign-extended to 64 bits as a varint and costs ten bytes instead of
    /// one.
    /// </summary>
    private int _attr0;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="attr0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attr0
    {
      get { return _attr0; }
      set { _attr0 = value; }
    }
    private int _attr1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="attr1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attr1
    {
      get { return _attr1; }
      set { _attr1 = value; }
    }
    private int _attr2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="attr2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attr2
    {
      get { return _attr2; }
      set { _attr2 = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
