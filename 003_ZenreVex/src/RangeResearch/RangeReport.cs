// SKELETON
namespace ZenreVex.RangeResearch
{
    public class RangeReport : global::ZenreVex.Common.MultiEntity { }
}
