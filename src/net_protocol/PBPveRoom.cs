/*
 * Describes one room as a six-field protobuf message: id, name, secen_id, size, playerCount and
 * state. Every field is required, so all six are written on every serialization, zeros included.
 * Fields this contract does not list are kept in the extension object and written back out.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBPveRoom")]
  public partial class PBPveRoom : global::ProtoBuf.IExtensible
  {
    public PBPveRoom() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Encoded as a length-delimited UTF-8 string under tag 2, with key byte 0x12 from (2 &lt;&lt;
    /// 3) | 2; it has no initializer, so it stays null until it is assigned or read.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _secen_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="secen_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int secen_id
    {
      get { return _secen_id; }
      set { _secen_id = value; }
    }
    private int _size;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int size
    {
      get { return _size; }
      set { _size = value; }
    }
    /// <summary>
    /// playerCount and size are independent values, and nothing in this class keeps playerCount at
    /// or below size.
    /// </summary>
    private int _playerCount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="playerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playerCount
    {
      get { return _playerCount; }
      set { _playerCount = value; }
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
