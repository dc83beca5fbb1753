/*
 * Carries a room_id together with a key string, both required, as protobuf-net tags 1 and 2.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SEnterRoom")]
  public partial class C2SEnterRoom : global::ProtoBuf.IExtensible
  {
    public C2SEnterRoom() {}
    
    private int _room_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; }
    }
    /// <summary>
    /// Length-prefixed UTF-8 under key byte 0x12. The empty constructor leaves it null, while
    /// room_id starts at 0.
    /// </summary>
    private string _key;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key
    {
      get { return _key; }
      set { _key = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
