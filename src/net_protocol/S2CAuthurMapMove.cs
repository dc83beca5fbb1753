/*
 * Carries seven required ints under tags 1 to 7: pos, boult_num, award_value, hp, buff, buff_award
 * and end_batch. Each is written on every serialization, even when it is 0, so a reader always
 * receives all seven. No field is validated here and no rule links one field to another, so values
 * such as a negative hp serialize exactly as given.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CAuthurMapMove")]
  public partial class S2CAuthurMapMove : global::ProtoBuf.IExtensible
  {
    public S2CAuthurMapMove() {}
    
    private int _pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _boult_num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="boult_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boult_num
    {
      get { return _boult_num; }
      set { _boult_num = value; }
    }
    private int _award_value;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="award_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int award_value
    {
      get { return _award_value; }
      set { _award_value = value; }
    }
    /// <summary>
    /// hp uses TwosComplement, so a negative value such as -1 takes ten bytes on the wire, while
    /// 100 takes one.
    /// </summary>
    private int _hp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    /// <summary>
    /// buff is an int here, not the bool of S2CAuthurMap, so it can carry values other than 0 and
    /// 1.
    /// </summary>
    private int _buff;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buff
    {
      get { return _buff; }
      set { _buff = value; }
    }
    private int _buff_award;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="buff_award", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buff_award
    {
      get { return _buff_award; }
      set { _buff_award = value; }
    }
    private int _end_batch;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="end_batch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int end_batch
    {
      get { return _end_batch; }
      set { _end_batch = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
