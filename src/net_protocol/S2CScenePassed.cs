/*
 * Sends a required PBPassSceneInfo under tag 1 together with a list of PBAward messages under tag
 * 2. The award list may be empty, in which case only tag 1 is on the wire.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CScenePassed")]
  public partial class S2CScenePassed : global::ProtoBuf.IExtensible
  {
    public S2CScenePassed() {}
    
    private PBPassSceneInfo _info;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPassSceneInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// Filled during decoding: a second award arrives as another tag-2 entry and becomes element 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    [global::ProtoBuf.ProtoMember(2, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
