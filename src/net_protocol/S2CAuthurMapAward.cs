/*
 * Describes one award as an int item_id and an int item_count under required tags 1 and 2, each
 * written even when it is 0. It is the element type listed by S2CAuthurMapAwardList.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAuthurMapAward")]
  public partial class S2CAuthurMapAward : global::ProtoBuf.IExtensible
  {
    public S2CAuthurMapAward() {}
    
    private int _item_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _item_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_count
    {
      get { return _item_count; }
      set { _item_count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
