namespace Common
{
    public static class ObjectExtentions
    {
        public static T Cast<T>(this object obj)
        {
            return (T)obj;
        }

        /// <summary>
        /// The value is its type's default (zero, null, all fields zero).
        /// </summary>
        public static bool IsDefault<T>(this T value)
        {
            return System.Collections.Generic.EqualityComparer<T>.Default.Equals(value, default(T));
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
