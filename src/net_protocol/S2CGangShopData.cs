/*
 * Sends the PBGangShopItem entries as repeated field 1, one length-delimited record per item in
 * list order.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangShopData")]
  public partial class S2CGangShopData : global::ProtoBuf.IExtensible
  {
    public S2CGangShopData() {}
    
    /// <summary>
    /// The list is never replaced, so protobuf-net appends decoded items into it; reusing an
    /// instance for a second read adds to what is already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGangShopItem> _items = new global::System.Collections.Generic.List<PBGangShopItem>();
    [global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangShopItem> items
    {
      get { return _items; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
