/*
 * Pairs two required ints, bag and size, under tags 1 and 2, each written even when it is 0. The
 * class neither says which values of bag are valid nor bounds size, so a negative size serializes
 * exactly as given.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CBagSize")]
  public partial class S2CBagSize : global::ProtoBuf.IExtensible
  {
    public S2CBagSize() {}
    
    private int _bag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="bag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bag
    {
      get { return _bag; }
      set { _bag = value; }
    }
    private int _size;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int size
    {
      get { return _size; }
      set { _size = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
