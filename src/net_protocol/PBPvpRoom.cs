/*
 * Describes one room as a protobuf message with id, size, name, playerCount, level and state, all
 * required and therefore always written. Here size is tag 2 and name is tag 3, the reverse of the
 * other room messages, so the tags, not the declaration order or the names, decide where each
 * value lands on the wire.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBPvpRoom")]
  public partial class PBPvpRoom : global::ProtoBuf.IExtensible
  {
    public PBPvpRoom() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _size;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int size
    {
      get { return _size; }
      set { _size = value; }
    }
    /// <summary>
    /// Written under tag 3 as length-delimited UTF-8 with key 0x1A; a name of "abc" takes five
    /// bytes in all: the key, a length of 3, and three characters.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _playerCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="playerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playerCount
    {
      get { return _playerCount; }
      set { _playerCount = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
