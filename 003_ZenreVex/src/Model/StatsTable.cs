// SKELETON
namespace ZenreVex.Model
{
    public class StatsTable { }
}
