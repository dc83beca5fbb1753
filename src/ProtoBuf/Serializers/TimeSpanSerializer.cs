#if !NO_GENERICS
using ProtoBuf;
namespace ProtoBuf.Serializers
{
    sealed class TimeSpanSerializer : IProtoSerializer
    {  
        public TimeSpanSerializer() {}
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
        public System.Type ExpectedType { get { return typeof(System.TimeSpan); } }
        public void Write(object value, ProtoWriter dest)
        {
            BclHelpers.WriteTimeSpan((System.TimeSpan)value, dest);
        }
        public object Read(object value, ProtoReader source)
        {
            return BclHelpers.ReadTimeSpan(source);
        }
    }
}
#endif
