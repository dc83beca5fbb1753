/*
 * Reports one item quantity for an activity: a long activity_id, a string item_code and an int
 * item_num under tags 1 to 3. All three are required, so each is written even at its default.
 * Instances of this class are the rows collected by S2CActivityItemQueryResults.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CActivityItemQueryResult")]
  public partial class S2CActivityItemQueryResult : global::ProtoBuf.IExtensible
  {
    public S2CActivityItemQueryResult() {}
    
    private long _activity_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long activity_id
    {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
    /// <summary>
    /// The item is named by this string rather than by a number; it starts null and is not checked
    /// against anything here.
    /// </summary>
    private string _item_code;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="item_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string item_code
    {
      get { return _item_code; }
      set { _item_code = value; }
    }
    private int _item_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int item_num
    {
      get { return _item_num; }
      set { _item_num = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
