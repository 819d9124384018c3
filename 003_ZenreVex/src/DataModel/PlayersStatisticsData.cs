// SKELETON
namespace ZenreVex.DataModel
{
    public class PlayersStatisticsData
    {
        public Model.GameTypeOption GetMajorGameType(bool isTourney) { return null; }
    }
}
