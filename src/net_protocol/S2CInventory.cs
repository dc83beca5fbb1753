/*
 * Sends the inventory as two repeated fields: items as field 1 and bag sizes as field 2. Each
 * PBItem and each S2CBagSize becomes its own length-delimited record.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CInventory")]
  public partial class S2CInventory : global::ProtoBuf.IExtensible
  {
    public S2CInventory() {}
    
    /// <summary>
    /// Both lists start empty rather than null, so a message with no items still deserializes to a
    /// usable empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBItem> _items = new global::System.Collections.Generic.List<PBItem>();
    [global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBItem> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// Bag sizes use the S2CBagSize message type, so each entry is a nested message, not a bare
    /// number.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBagSize> _bags = new global::System.Collections.Generic.List<S2CBagSize>();
    [global::ProtoBuf.ProtoMember(2, Name="bags", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBagSize> bags
    {
      get { return _bags; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
