using System.Collections.Generic;

namespace ZenreVex.Common
{
    /// <summary>
    /// A dictionary that protobuf stores as a map of its pairs.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
