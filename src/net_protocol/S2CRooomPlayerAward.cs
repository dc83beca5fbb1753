/*
 * Pairs one PlayerAttr under tag 1 with a repeated list of PBAward messages under tag 2 for
 * protobuf-net. A reader that meets fields it does not know keeps them in the extension object, so
 * they are written back out again.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CRooomPlayerAward")]
  public partial class S2CRooomPlayerAward : global::ProtoBuf.IExtensible
  {
    public S2CRooomPlayerAward() {}
    
    private PlayerAttr _player;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerAttr player
    {
      get { return _player; }
      set { _player = value; }
    }
    /// <summary>
    /// Readonly and never null: protobuf-net appends each decoded element to this list, and when
    /// the list has no items nothing is written for tag 2.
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
