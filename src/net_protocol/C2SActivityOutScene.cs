/*
 * Protobuf-net message with two required int fields, scene_id (tag 1) and is_pass (tag 2), both
 * encoded as varints.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SActivityOutScene")]
  public partial class C2SActivityOutScene : global::ProtoBuf.IExtensible
  {
    public C2SActivityOutScene() {}
    
    private int _scene_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int scene_id
    {
      get { return _scene_id; }
      set { _scene_id = value; }
    }
    private int _is_pass;
    /// <summary>
    /// is_pass is an int, not a bool, so any value, not only 0 or 1, goes over the wire unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="is_pass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int is_pass
    {
      get { return _is_pass; }
      set { _is_pass = value; }
    }
    /// <summary>
    /// The extension object keeps unknown fields read from the wire alongside the known ones.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
