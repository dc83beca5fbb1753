/*
 * Describes a gang battle as a protobuf-net message holding a repeated participant list, a
 * required state and two optional uint timers. The timers carry DefaultValue 0, so protobuf-net
 * omits them when they are 0, and a reader sees 0 either way. The nested ENUM_STATE names the
 * values 2 and 3, but state is a plain uint and accepts any number.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGangBattle")]
  public partial class S2CGangBattle : global::ProtoBuf.IExtensible
  {
    public S2CGangBattle() {}
    
    private readonly global::System.Collections.Generic.List<PBGangBattleParticipant> _participants = new global::System.Collections.Generic.List<PBGangBattleParticipant>();
    [global::ProtoBuf.ProtoMember(1, Name="participants", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGangBattleParticipant> participants
    {
      get { return _participants; }
    }
  
    /// <summary>
    /// Required, so it is written every time. For example, a state of 3 goes out as the key byte
    /// for tag 2 followed by the single varint byte 3.
    /// </summary>
    private uint _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Optional with default 0. A value of 0 is never written, so a received 0 can mean either a
    /// real 0 or a field that was not sent.
    /// </summary>
    private uint _fightCountDownTime = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="fightCountDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fightCountDownTime
    {
      get { return _fightCountDownTime; }
      set { _fightCountDownTime = value; }
    }
    private uint _fightTime = default(uint);
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="fightTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fightTime
    {
      get { return _fightTime; }
      set { _fightTime = value; }
    }
  
    [global::ProtoBuf.ProtoContract(Name="ENUM_STATE")]
    public enum ENUM_STATE
    {
        
      [global::ProtoBuf.ProtoEnum(Name="ENUM_STATE_PVP_LISTEN", Value=2)]
      ENUM_STATE_PVP_LISTEN = 2,
        
      [global::ProtoBuf.ProtoEnum(Name="ENUM_STATE_PVP_FIGHT", Value=3)]
      ENUM_STATE_PVP_FIGHT = 3
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
