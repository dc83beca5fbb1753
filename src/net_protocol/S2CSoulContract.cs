/*
 * Carries one required int, challenge_soul under tag 1, and two repeated int lists, optional_souls
 * under tag 2 and collections under tag 3, for protobuf-net. The lists are readonly and start
 * empty, decoding appends to them, and each element travels with its own key byte.
 */
namespace net_protocol {

  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name="S2CSoulContract")]
  public partial class S2CSoulContract : global::ProtoBuf.IExtensible
  {
    public S2CSoulContract() {}
    
    private int _challenge_soul;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="challenge_soul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int challenge_soul
    {
      get { return _challenge_soul; }
      set { _challenge_soul = value; }
    }
    /// <summary>
    /// The values are unpacked varints: optional_souls holding 4 and 9 becomes 0x10 0x04 0x10 0x09,
    /// and duplicates are kept as separate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _optional_souls = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name="optional_souls", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> optional_souls
    {
      get { return _optional_souls; }
    }
  
    /// <summary>
    /// Each element of this list is preceded by the key byte 0x18.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _collections = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name="collections", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> collections
    {
      get { return _collections; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
