/*
 * Award kinds numbered 1 to 8 for protobuf-net. Each member is sent as its ProtoEnum value, so the
 * numbers must match those the peer uses.
 */
namespace net_protocol {

  [global::ProtoBuf.ProtoContract(Name="AwardType")]
  public enum AwardType
  {
      
    /// <summary>
    /// Values start at 1, and no member uses 0.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name="A_MONEY", Value=1)]
    A_MONEY = 1,
      
    [global::ProtoBuf.ProtoEnum(Name="A_STAMINA", Value=2)]
    A_STAMINA = 2,
      
    [global::ProtoBuf.ProtoEnum(Name="A_RED_DIAMOND", Value=3)]
    A_RED_DIAMOND = 3,
      
    [global::ProtoBuf.ProtoEnum(Name="A_BLUE_DIAMOND", Value=4)]
    A_BLUE_DIAMOND = 4,
      
    [global::ProtoBuf.ProtoEnum(Name="A_CREDIT", Value=5)]
    A_CREDIT = 5,
      
    [global::ProtoBuf.ProtoEnum(Name="A_ITEM", Value=6)]
    A_ITEM = 6,
      
    [global::ProtoBuf.ProtoEnum(Name="A_EQUIPMENT", Value=7)]
    A_EQUIPMENT = 7,
      
    [global::ProtoBuf.ProtoEnum(Name="A_PROP", Value=8)]
    A_PROP = 8
  }
  
}
