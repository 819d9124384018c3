// SKELETON
namespace ZenreVex.Model
{
    public class StatsTableCell { }
}
