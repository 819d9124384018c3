namespace ZenreVex.Common
{
    /// <summary>
    /// The editor's own clipboard: the last copied object (cells, a cell style, a stat page),
    /// read back by its type.
    /// </summary>
    public static class Buffer
    {
        private static object data;

        public static void SetData(object value)
        {
            data = value;
        }

        /// <summary>
        /// The copied object when it is a T, otherwise default.
        /// </summary>
        public static T GetData<T>()
        {
            return data is T value ? value : default(T);
        }

        public static bool HasData<T>()
        {
            return data is T;
        }
    }
}
