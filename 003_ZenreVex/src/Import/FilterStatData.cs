// SKELETON
namespace ZenreVex.Import
{
    public class FilterStatData { }
}
