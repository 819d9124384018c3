namespace ZenreVex.DataModel
{
    /// <summary>
    /// The statistics of a player in one game type, read from his statistics as they are at the
    /// time, so hands built meanwhile count.
    /// </summary>
    public class GameTypeStatData
    {
        public PlayersStatisticsData Psd;
        public int GameTypeId;

        /// <summary>
        /// Null when the player has no data in the filter.
        /// </summary>
        public StatData GetStatData(int filterId)
        {
            Import.FilterStatData filterStatData;
            // Builds lock the player's statistics while they change them.
            lock (Psd)
                return Psd.FilterStatDatas.TryGetValue(PlayersStatisticsData.GetKey(filterId, GameTypeId), out filterStatData) ? filterStatData.StatData : null;
        }

        /// <summary>
        /// The player's opportunities in the filter; 0 when he has no data in it.
        /// </summary>
        public int GetOpportunities(int filterId)
        {
            return GetStatData(filterId)?.Opportunities ?? 0;
        }
    }
}
