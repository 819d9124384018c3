// SKELETON
namespace ZenreVex.AdvancedFilter
{
    public interface IActionHitsStatRanges { }
}
