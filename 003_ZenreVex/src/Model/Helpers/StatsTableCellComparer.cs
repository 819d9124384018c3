// SKELETON
namespace ZenreVex.Model.Helpers
{
    public class StatsTableCellComparer { }
}
