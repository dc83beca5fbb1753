/*
 * Carries a role name with an item id and an item count. All three are required fields, so each is
 * written on every serialize.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGiftGet")]
  public partial class S2CGiftGet : global::ProtoBuf.IExtensible
  {
    public S2CGiftGet() {}
    
    private string _roleName;
    /// <summary>
    /// The string goes out length-delimited in UTF-8; for example "abc" becomes key 0x0A, length 3,
    /// then three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _itemCount;
    /// <summary>
    /// Field numbers, not property names, identify values on the wire: itemCount is 2 and itemId is
    /// 3. Renaming keeps peers compatible, but renumbering does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemCount
    {
      get { return _itemCount; }
      set { _itemCount = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
