namespace Common.ObjectCopier
{
    /// <summary>
    /// Deep copies through a protobuf round trip, so only the proto members are copied.
    /// </summary>
    public class ObjectCopierProto
    {
        public T Clone<T>(T obj)
        {
            return ProtoHelper.Deserialize<T>(ProtoHelper.SerializeToBytes(obj));
        }
    }
}
