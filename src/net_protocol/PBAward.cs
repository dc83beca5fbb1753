/*
 * Describes one award as protobuf fields: a required int type, a required long param1 and an
 * optional int param2. The nested Type enum lists the values 1 to 3, but the type property stays
 * an int, so code compares through a cast such as (int)Type.AWARD_ITEM, which is 3.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBAward")]
  public partial class PBAward : global::ProtoBuf.IExtensible
  {
    public PBAward() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private long _param1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long param1
    {
      get { return _param1; }
      set { _param1 = value; }
    }
    /// <summary>
    /// Optional with DefaultValue 0, so a 0 is skipped on write and an absent field reads back as
    /// 0; the two cases cannot be told apart.
    /// </summary>
    private int _param2 = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="param2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int param2
    {
      get { return _param2; }
      set { _param2 = value; }
    }
  
    [global::ProtoBuf.ProtoContract(Name="Type")]
    public enum Type
    {
        
      [global::ProtoBuf.ProtoEnum(Name="AWARD_EXP", Value=1)]
      AWARD_EXP = 1,
        
      [global::ProtoBuf.ProtoEnum(Name="AWARD_MONEY", Value=2)]
      AWARD_MONEY = 2,
        
      [global::ProtoBuf.ProtoEnum(Name="AWARD_ITEM", Value=3)]
      AWARD_ITEM = 3
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
