using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// What one hand gives one of its players: his result and the filters he had an opportunity
    /// in, by filter id.
    /// </summary>
    public class PlayerCheckData
    {
        public NicknameRoom Player;
        /// <summary>
        /// In the hand's money.
        /// </summary>
        public double AmountWon;
        public Dictionary<int, CheckFilterData> FilterDatas = new Dictionary<int, CheckFilterData>();
    }
}
