namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CInventory")]
  public partial class S2CInventory : global::ProtoBuf.IExtensible
  {
    public S2CInventory() {}
    
    private readonly global::System.Collections.Generic.List<ItemData> _items = new global::System.Collections.Generic.List<ItemData>();
    [global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemData> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
