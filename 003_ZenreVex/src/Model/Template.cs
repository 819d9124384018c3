// SKELETON
namespace ZenreVex.Model
{
    public class Template<T> : global::ZenreVex.Common.MultiEntity { }
}
