// SKELETON
namespace ZenreVex.DataModel
{
    public class GameTypeStatData
    {
        public PlayersStatisticsData Psd;
        public int GameTypeId;

        public StatData GetStatData(int filterId)
        {
            Import.FilterStatData filterStatData;
            return Psd.FilterStatDatas.TryGetValue(PlayersStatisticsData.GetKey(filterId, GameTypeId), out filterStatData) ? filterStatData.StatData : null;
        }
    }
}
