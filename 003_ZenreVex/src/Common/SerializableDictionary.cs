// SKELETON
namespace ZenreVex.Common
{
    public class SerializableDictionary<TKey, TValue> { }
}
