/*
 * One prayer record: a role name and an int addTime, both required. S2CGangPrayList carries a list
 * of these.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CPrayData")]
  public partial class S2CPrayData : global::ProtoBuf.IExtensible
  {
    public S2CPrayData() {}
    
    private string _role_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _addTime;
    /// <summary>
    /// addTime is a 32-bit signed int whose unit and epoch are not fixed here; values above
    /// 2,147,483,647 cannot be carried.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="addTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addTime
    {
      get { return _addTime; }
      set { _addTime = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
