/*
 * Holds a repeated list of PBStar messages under tag 1 for protobuf-net. The list belongs to the
 * object, starts empty and gains one item per tag-1 entry decoded; with no items, the message
 * serializes to nothing beyond any unknown fields it has kept.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CStarOpenPro")]
  public partial class S2CStarOpenPro : global::ProtoBuf.IExtensible
  {
    public S2CStarOpenPro() {}
    
    private readonly global::System.Collections.Generic.List<PBStar> _stars = new global::System.Collections.Generic.List<PBStar>();
    [global::ProtoBuf.ProtoMember(1, Name="stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBStar> stars
    {
      get { return _stars; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
