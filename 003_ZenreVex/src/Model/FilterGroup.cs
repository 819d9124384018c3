// SKELETON
namespace ZenreVex.Model
{
    public class FilterGroup : global::ZenreVex.Common.MultiEntity { }
}
