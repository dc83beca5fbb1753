/*
 * Reports a merge: a nested PBGodPowerMove in field 1 plus four required ints in fields 2 to 5.
 * The ints are written as plain varints on every serialize.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGodPowerMergeMessage")]
  public partial class S2CGodPowerMergeMessage : global::ProtoBuf.IExtensible
  {
    public S2CGodPowerMergeMessage() {}
    
    private PBGodPowerMove _move_param;
    /// <summary>
    /// The nested message is written length-delimited under key 0x0A; its contents follow
    /// PBGodPowerMove's own contract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="move_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBGodPowerMove move_param
    {
      get { return _move_param; }
      set { _move_param = value; }
    }
    private int _big_godpower;
    /// <summary>
    /// big_godpower and small_godpower are independent ints; nothing here relates them to each
    /// other or limits their range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="big_godpower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int big_godpower
    {
      get { return _big_godpower; }
      set { _big_godpower = value; }
    }
    private int _small_godpower;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="small_godpower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int small_godpower
    {
      get { return _small_godpower; }
      set { _small_godpower = value; }
    }
    private int _exp;
    /// <summary>
    /// Because exp and level are required, a zero value is still sent. For example, level 0 costs
    /// two bytes: key 0x28, then 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Holds fields this contract does not declare, so that they survive a read-then-write round
    /// trip.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
