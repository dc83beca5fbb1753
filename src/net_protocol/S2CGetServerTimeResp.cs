/*
 * Pairs two 64-bit timestamps as required fields 1 and 2. Both are written on every serialize,
 * even when zero.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CGetServerTimeResp")]
  public partial class S2CGetServerTimeResp : global::ProtoBuf.IExtensible
  {
    public S2CGetServerTimeResp() {}
    
    private long _server_time;
    /// <summary>
    /// TwosComplement sends the long as a plain varint: for example 1000 takes two bytes, but any
    /// negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long server_time
    {
      get { return _server_time; }
      set { _server_time = value; }
    }
    private long _client_time;
    /// <summary>
    /// Nothing here ties client_time to server_time; any pair of values round-trips unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="client_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long client_time
    {
      get { return _client_time; }
      set { _client_time = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
