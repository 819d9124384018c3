// SKELETON
namespace ZenreVex.DataModel
{
    public class PlayersStatisticsData { }
}
