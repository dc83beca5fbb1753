/*
 * Carries one repeated list of 64-bit role ids under tag 1 for protobuf-net.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="C2SGangBattlePvpStart")]
  public partial class C2SGangBattlePvpStart : global::ProtoBuf.IExtensible
  {
    public C2SGangBattlePvpStart() {}
    
    /// <summary>
    /// Not packed, so each id gets its own key: roles 5 and 7 serialize as 0x08 0x05 0x08 0x07.
    /// Reading appends to this readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _roles = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(1, Name="roles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> roles
    {
      get { return _roles; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
