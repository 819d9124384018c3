using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class PsdChangedEventArgs
    {
        public NicknameRoom Player;
        public PlayersStatisticsData Psd;
        public GameTypeOption GameTypeOption;
        public GameType GameType;
        /// <summary>
        /// Ids of the filters whose statistics changed.
        /// </summary>
        public List<int> ChangedFiltersIds;
    }
}
