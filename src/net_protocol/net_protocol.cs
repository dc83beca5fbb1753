/*
 * Declares protobuf-net message contracts that map plain C# properties onto numbered
 * protocol-buffer fields for exchange over the wire. Each class keeps its values in private
 * backing fields behind get/set properties, and the ProtoMember tag numbers, not the property
 * names, decide where a value sits in the byte stream. Required members are written whatever their
 * value. Optional members that carry a DefaultValue are left out when they equal it, so the
 * receiver reads back that default. Repeated members are getter-only lists that the deserializer
 * fills in place, which is how PBRuneSlot carries PBRuneAttr entries and PBHangAward carries
 * PBAward entries.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGodPowerEquipOpenSize")]
  public partial class PBGodPowerEquipOpenSize : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The deserializer builds instances through this public parameterless constructor, so field
    /// initializers run before values from the stream are assigned.
    /// </summary>
    public PBGodPowerEquipOpenSize() {}
    
    private int _group;
    /// <summary>
    /// Tag 1 with TwosComplement is a plain varint whose key byte is 0x08. For example, group=3 and
    /// open_size=5 encode as the four bytes 08 03 10 05. Because the member is required, group=0 is
    /// still sent, as 08 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    private int _open_size;
    /// <summary>
    /// Tag 2 has key byte 0x10. Under TwosComplement a negative int is sign-extended to 64 bits, so
    /// open_size=-1 takes ten value bytes, while any value from 0 to 127 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="open_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int open_size
    {
      get { return _open_size; }
      set { _open_size = value; }
    }
    /// <summary>
    /// Holds fields read from the stream whose tags this class does not declare, here anything
    /// other than 1 and 2. It stays null until such a field arrives or a caller asks for it with
    /// createIfMissing set.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// It hands the ref field to the Extensible helper, which creates the store lazily when
    /// createIfMissing is true and otherwise returns whatever is there, possibly null.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGodPowerMove")]
  public partial class PBGodPowerMove : global::ProtoBuf.IExtensible
  {
    public PBGodPowerMove() {}
    
    private int _src_id;
    /// <summary>
    /// All five members of this message are required, so each one is written on every
    /// serialization. When all five hold values from 0 to 127, the message is exactly ten bytes:
    /// one key byte and one value byte per field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="src_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int src_id
    {
      get { return _src_id; }
      set { _src_id = value; }
    }
    private int _dest_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="dest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dest_id
    {
      get { return _dest_id; }
      set { _dest_id = value; }
    }
    private int _from;
    /// <summary>
    /// Tag 3 has key byte 0x18. The Name argument fixes the contract name independently of the C#
    /// property, so renaming the property leaves both the wire format and the contract name
    /// unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int from
    {
      get { return _from; }
      set { _from = value; }
    }
    private int _to;
    /// <summary>
    /// Tag 4 has key byte 0x20. Swapping the tag numbers of from and to would make old and new
    /// peers silently read each other's values into the wrong property.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int to
    {
      get { return _to; }
      set { _to = value; }
    }
    private int _group;
    /// <summary>
    /// Tag numbers belong to each message separately. This group is tag 5 here but tag 1 in
    /// PBGodPowerEquipOpenSize, and the two messages cannot be read as each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBAchievement")]
  public partial class PBAchievement : global::ProtoBuf.IExtensible
  {
    public PBAchievement() {}
    
    private int _achi_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="achi_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int achi_id
    {
      get { return _achi_id; }
      set { _achi_id = value; }
    }
    private long _complete_time;
    /// <summary>
    /// A long encoded as a varint takes one to ten bytes depending on magnitude. For example, 1000
    /// is written after key 0x10 as E8 07: the low seven bits with the continuation bit set, then
    /// the remaining 7.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="complete_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long complete_time
    {
      get { return _complete_time; }
      set { _complete_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBConstellation")]
  public partial class PBConstellation : global::ProtoBuf.IExtensible
  {
    public PBConstellation() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Repeated ints here are not packed, so each element is written with its own key. For example,
    /// [1, 2] becomes 10 01 10 02. An empty list writes nothing, because repeated members have no
    /// required form.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _open_star = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="open_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> open_star
    {
      // Getter-only: callers change contents with Add or Clear and cannot swap in a new list.
      // Deserializing into an existing instance appends to what is already there rather than
      // replacing it.
      get { return _open_star; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBPvpInfo")]
  public partial class PBPvpInfo : global::ProtoBuf.IExtensible
  {
    public PBPvpInfo() {}
    
    private int _win_count;
    /// <summary>
    /// Both counts are required, so a zero win or loss count is still transmitted, as the two bytes
    /// 08 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int win_count
    {
      get { return _win_count; }
      set { _win_count = value; }
    }
    private int _lose_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="lose_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lose_count
    {
      get { return _lose_count; }
      set { _lose_count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBSpriteOneAttr")]
  public partial class PBSpriteOneAttr : global::ProtoBuf.IExtensible
  {
    public PBSpriteOneAttr() {}
    
    private int _bag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="bag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bag
    {
      get { return _bag; }
      set { _bag = value; }
    }
    private long _value;
    /// <summary>
    /// Inside this setter, value is the incoming argument, not the property, so the assignment
    /// stores into _value and does not call itself.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long value
    {
      get { return _value; }
      set { _value = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRoleSummary")]
  public partial class PBRoleSummary : global::ProtoBuf.IExtensible
  {
    public PBRoleSummary() {}
    
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private long _user_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private string _role_name;
    /// <summary>
    /// Required string with no initializer, so a new instance starts with null here, unlike
    /// PBFriend.role_name, which starts as an empty string. Strings are length-delimited UTF-8.
    /// With key 0x1A for tag 3, "ab" is written as 1A 02 61 62.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _occupation;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int occupation
    {
      get { return _occupation; }
      set { _occupation = value; }
    }
    private int _diamond;
    /// <summary>
    /// Tag 6, required, so a diamond count of 0 is still written as 30 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBHangAward")]
  public partial class PBHangAward : global::ProtoBuf.IExtensible
  {
    public PBHangAward() {}
    
    private int _action_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="action_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int action_id
    {
      get { return _action_id; }
      set { _action_id = value; }
    }
    private readonly global::System.Collections.Generic.List<PBAward> _awards = new global::System.Collections.Generic.List<PBAward>();
    /// <summary>
    /// Each PBAward element is written as its own length-prefixed entry under key 0x12, in list
    /// order. The reader appends entries in the order they arrive, so list order survives a round
    /// trip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAward> awards
    {
      get { return _awards; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBDayCount")]
  public partial class PBDayCount : global::ProtoBuf.IExtensible
  {
    public PBDayCount() {}
    
    private int _type;
    /// <summary>
    /// Both members are required, so every PBDayCount costs at least four bytes on the wire, even
    /// when type and count are zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBCount")]
  public partial class PBCount : global::ProtoBuf.IExtensible
  {
    public PBCount() {}
    
    private int _id;
    /// <summary>
    /// id and count are required and always sent. count2 below is the only optional member of this
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// The initializer of 0 matches the DefaultValue, so a fresh instance sends no tag 3. An
    /// explicit zero and an absent field look the same to the receiver, which reads 0 in both
    /// cases.
    /// </summary>
    private int _count2 = default(int);
    /// <summary>
    /// This attribute is the value protobuf-net compares against when deciding to omit the field.
    /// It must agree with the field initializer. If the initializer were 5 while this stayed 0, a
    /// sender holding 0 would omit the field and the receiver would keep its initializer value of
    /// 5.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="count2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count2
    {
      get { return _count2; }
      set { _count2 = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBBuffer")]
  public partial class PBBuffer : global::ProtoBuf.IExtensible
  {
    public PBBuffer() {}
    
    private int _Effect_Id;
    /// <summary>
    /// Name matches the capitalised property name, so contract and C# names coincide. All six
    /// members of PBBuffer are required and written on each serialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="Effect_Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Effect_Id
    {
      get { return _Effect_Id; }
      set { _Effect_Id = value; }
    }
    private int _Param1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="Param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Param1
    {
      get { return _Param1; }
      set { _Param1 = value; }
    }
    private int _Param2;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="Param2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Param2
    {
      get { return _Param2; }
      set { _Param2 = value; }
    }
    private int _Param3;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="Param3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Param3
    {
      get { return _Param3; }
      set { _Param3 = value; }
    }
    private int _Level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    private int _Time;
    /// <summary>
    /// Required 32-bit int at tag 6, key byte 0x30.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Time
    {
      get { return _Time; }
      set { _Time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBStar")]
  public partial class PBStar : global::ProtoBuf.IExtensible
  {
    public PBStar() {}
    
    private int _star_id;
    /// <summary>
    /// star_id is the only required member here. A PBStar with star_id=7 and every optional member
    /// at 0 encodes as just 08 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="star_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star_id
    {
      get { return _star_id; }
      set { _star_id = value; }
    }
    private int _open_pro = default(int);
    /// <summary>
    /// Optional with a default of 0: when open_pro is 0 it is dropped from the stream, and readers
    /// keep the initializer value of 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="open_pro", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int open_pro
    {
      get { return _open_pro; }
      set { _open_pro = value; }
    }
    private int _level = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _up_pro = default(int);
    /// <summary>
    /// Like open_pro and level, omitted when 0, so a receiver cannot tell an unset up_pro from one
    /// explicitly set to 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="up_pro", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int up_pro
    {
      get { return _up_pro; }
      set { _up_pro = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBFriend")]
  public partial class PBFriend : global::ProtoBuf.IExtensible
  {
    public PBFriend() {}
    
    private long _roleId;
    /// <summary>
    /// roleId is the only required member of PBFriend. Every other member falls back to its
    /// initializer when absent from the stream.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private string _role_name = string.Empty;
    /// <summary>
    /// The empty-string initializer matches DefaultValue(""), so an empty name is not written. The
    /// same rule holds for gang_name below.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _level = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _occupation = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int occupation
    {
      get { return _occupation; }
      set { _occupation = value; }
    }
    private long _gang_id = default(long);
    /// <summary>
    /// A gang_id of 0 is the default and is not written, so a friend whose gang_id is 0 sends no
    /// tag 5 at all.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private string _gang_name = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gang_name
    {
      get { return _gang_name; }
      set { _gang_name = value; }
    }
    private int _is_online = default(int);
    /// <summary>
    /// Stored as an int, not a bool. Only non-zero values reach the wire; 0 is omitted.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="is_online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int is_online
    {
      get { return _is_online; }
      set { _is_online = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRuneAttr")]
  public partial class PBRuneAttr : global::ProtoBuf.IExtensible
  {
    public PBRuneAttr() {}
    
    private int _attrId = default(int);
    /// <summary>
    /// Every member of PBRuneAttr is optional with a default of 0, so an instance left at defaults
    /// serializes to zero bytes of its own.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="attrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attrId
    {
      get { return _attrId; }
      set { _attrId = value; }
    }
    private int _effect = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int effect
    {
      get { return _effect; }
      set { _effect = value; }
    }
    private int _value = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private int _locked = default(int);
    /// <summary>
    /// Tag 4, key byte 0x20; omitted when 0 like the other members of this message.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="locked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int locked
    {
      get { return _locked; }
      set { _locked = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBRuneSlot")]
  public partial class PBRuneSlot : global::ProtoBuf.IExtensible
  {
    public PBRuneSlot() {}
    
    private int _slot = default(int);
    /// <summary>
    /// slot 0 is the default and is therefore not sent. A reader sees an absent slot as 0 either
    /// way.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot; }
      set { _slot = value; }
    }
    private int _rune_id = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    private readonly global::System.Collections.Generic.List<PBRuneAttr> _rune_attrs = new global::System.Collections.Generic.List<PBRuneAttr>();
    /// <summary>
    /// Each PBRuneAttr element is written under key 0x1A with a length prefix. An element left
    /// entirely at defaults still appears as the two bytes 1A 00, so the reader gets one empty
    /// entry per element rather than losing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name="rune_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRuneAttr> rune_attrs
    {
      get { return _rune_attrs; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGang")]
  public partial class PBGang : global::ProtoBuf.IExtensible
  {
    public PBGang() {}
    
    private long _gang_id;
    /// <summary>
    /// gang_id is required and always written. The eleven members after it are optional and omitted
    /// when they equal their defaults.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private string _gang_name = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gang_name
    {
      get { return _gang_name; }
      set { _gang_name = value; }
    }
    private long _leader_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="leader_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long leader_id
    {
      get { return _leader_id; }
      set { _leader_id = value; }
    }
    private string _leader_name = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="leader_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string leader_name
    {
      get { return _leader_name; }
      set { _leader_name = value; }
    }
    private int _gang_exp = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="gang_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_exp
    {
      get { return _gang_exp; }
      set { _gang_exp = value; }
    }
    private int _gang_level = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="gang_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_level
    {
      get { return _gang_level; }
      set { _gang_level = value; }
    }
    private int _add_time = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="add_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int add_time
    {
      get { return _add_time; }
      set { _add_time = value; }
    }
    private int _member_num = default(int);
    /// <summary>
    /// member_num and member_total are independent fields. Nothing in this class checks one against
    /// the other.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="member_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int member_num
    {
      get { return _member_num; }
      set { _member_num = value; }
    }
    private int _member_total = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="member_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int member_total
    {
      get { return _member_total; }
      set { _member_total = value; }
    }
    private string _intro = string.Empty;
    /// <summary>
    /// Optional string at tag 10, whose key is (10 &lt;&lt; 3) | 2 = 0x52. An empty intro is
    /// omitted because it equals the DefaultValue.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string intro
    {
      get { return _intro; }
      set { _intro = value; }
    }
    private int _territory_id = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="territory_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int territory_id
    {
      get { return _territory_id; }
      set { _territory_id = value; }
    }
    private string _territory_name = string.Empty;
    /// <summary>
    /// Tag 12 is the highest tag in PBGang. Tags 1 through 15 fit in a one-byte key, whereas tag 16
    /// and above need at least two key bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="territory_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string territory_name
    {
      get { return _territory_name; }
      set { _territory_name = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="PBGangMember")]
  public partial class PBGangMember : global::ProtoBuf.IExtensible
  {
    public PBGangMember() {}
    
    private long _gang_id;
    /// <summary>
    /// gang_id and gang_position are the required pair of PBGangMember. A member record always
    /// carries both, even when they are 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _gang_position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="gang_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_position
    {
      get { return _gang_position; }
      set { _gang_position = value; }
    }
    private int _gang_contribution = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gang_contribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_contribution
    {
      get { return _gang_contribution; }
      set { _gang_contribution = value; }
    }
    private int _gang_contribution_aggregate = default(int);
    /// <summary>
    /// A separate field from gang_contribution at tag 3. The class does not derive one from the
    /// other, so both must be set by whoever fills the message.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="gang_contribution_aggregate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_contribution_aggregate
    {
      get { return _gang_contribution_aggregate; }
      set { _gang_contribution_aggregate = value; }
    }
    private long _member_role_id = default(long);
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="member_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long member_role_id
    {
      get { return _member_role_id; }
      set { _member_role_id = value; }
    }
    private string _member_role_name = string.Empty;
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="member_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string member_role_name
    {
      get { return _member_role_name; }
      set { _member_role_name = value; }
    }
    private int _member_level = default(int);
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="member_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int member_level
    {
      get { return _member_level; }
      set { _member_level = value; }
    }
    private int _member_last_login_time = default(int);
    /// <summary>
    /// Held as a 32-bit int, so its range tops out at 2147483647, unlike the long complete_time in
    /// PBAchievement.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="member_last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int member_last_login_time
    {
      get { return _member_last_login_time; }
      set { _member_last_login_time = value; }
    }
    private int _member_last_logout_time = default(int);
    /// <summary>
    /// Same form as member_last_login_time at tag 9. Omitted when 0, so an unset time and a zero
    /// time read back alike.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="member_last_logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int member_last_logout_time
    {
      get { return _member_last_logout_time; }
      set { _member_last_logout_time = value; }
    }
    private int _online = default(int);
    /// <summary>
    /// Tag 10, key byte 0x50. Optional and omitted when 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int online
    {
      get { return _online; }
      set { _online = value; }
    }
    /// <summary>
    /// Collects members with unknown tags so they are written back out when this PBGangMember is
    /// serialized again.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
