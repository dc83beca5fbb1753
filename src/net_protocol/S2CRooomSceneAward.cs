/*
 * Collects a repeated list of S2CRooomSceneAward's S2CRooomPlayerAward messages under tag 1, each
 * written as a nested length-prefixed message. An empty list writes zero bytes, and decoding zero
 * bytes leaves the list empty rather than null.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRooomSceneAward")]
  public partial class S2CRooomSceneAward : global::ProtoBuf.IExtensible
  {
    public S2CRooomSceneAward() {}
    
    private readonly global::System.Collections.Generic.List<S2CRooomPlayerAward> _room_award = new global::System.Collections.Generic.List<S2CRooomPlayerAward>();
    [global::ProtoBuf.ProtoMember(1, Name="room_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CRooomPlayerAward> room_award
    {
      get { return _room_award; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
