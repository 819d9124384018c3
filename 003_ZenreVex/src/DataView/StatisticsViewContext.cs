// SKELETON
namespace ZenreVex.DataView
{
    public class StatisticsViewContext { }
}
