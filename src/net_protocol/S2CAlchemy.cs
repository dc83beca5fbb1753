/*
 * Reports three required ints, max_count, count and money, under tags 1 to 3, each written even
 * when it is 0. No rule here ties count to max_count: a count above max_count, or a negative
 * value, serializes exactly as given. Under TwosComplement a negative value costs ten bytes on the
 * wire.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAlchemy")]
  public partial class S2CAlchemy : global::ProtoBuf.IExtensible
  {
    public S2CAlchemy() {}
    
    private int _max_count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="max_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_count
    {
      get { return _max_count; }
      set { _max_count = value; }
    }
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
