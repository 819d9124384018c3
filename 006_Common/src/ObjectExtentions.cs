namespace Common
{
    public static class ObjectExtentions
    {
        public static T Cast<T>(this object obj)
        {
            return (T)obj;
        }

        /// <summary>
        /// A deep copy made by writing the object with protobuf and reading it back.
        /// </summary>
        public static T CloneByProto<T>(this T obj)
        {
            return ProtoHelper.Deserialize<T>(ProtoHelper.SerializeToBytes(obj));
        }
    }
}
