/*
 * Writes each filter's check data from one player's result into that player's statistics, keyed by
 * filter id and by the game type option of the hand in that check data.
 */
using ZenreVex.DataModel;

namespace ZenreVex.Import
{
    public class PlayerStatisticsDataHelper
    {
        public static void SaveCheckData(PlayersStatisticsData psd, PlayerCheckData playerCheckData)
        {
            foreach (var checkData in playerCheckData.FilterDatas)
            {
                var filterStatData = psd.GetFilterStatDataOrCreate(checkData.Key, checkData.Value.Hand.GameTypeOption.Id);
                psd.UpdateFilterStat(filterStatData, checkData.Value);
            }
        }
    }
}
