// SKELETON
namespace ZenreVex.Model
{
    public class StatPage : global::ZenreVex.Common.MultiEntity { }
}
