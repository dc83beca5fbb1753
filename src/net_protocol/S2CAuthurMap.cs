/*
 * Reports a bool buff and three ints, life, room and recovery, under required tags 1 to 4, so each
 * is written even when it is false or 0. The bool uses the Default format, a single varint byte
 * holding 0 or 1.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAuthurMap")]
  public partial class S2CAuthurMap : global::ProtoBuf.IExtensible
  {
    public S2CAuthurMap() {}
    
    /// <summary>
    /// buff is a bool here but an int in S2CAuthurMapMove; the two fields share only a name and
    /// must each be read with its own type.
    /// </summary>
    private bool _buff;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool buff
    {
      get { return _buff; }
      set { _buff = value; }
    }
    private int _life;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int life
    {
      get { return _life; }
      set { _life = value; }
    }
    private int _room;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="room", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int room
    {
      get { return _room; }
      set { _room = value; }
    }
    private int _recovery;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="recovery", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int recovery
    {
      get { return _recovery; }
      set { _recovery = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
