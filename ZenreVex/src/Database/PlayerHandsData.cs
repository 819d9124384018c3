using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// A player and the results of his hands, cash and tournament apart.
    /// </summary>
    public class PlayerHandsData
    {
        public NicknameRoom Player;

        /// <summary>
        /// Both parts are always set, so a player without hands of one kind counts 0 of them.
        /// </summary>
        public PlayerWinningsSummary WinningsSummary = new PlayerWinningsSummary
        {
            CashWinData = new PlayerStatisticsWinData(),
            TournamentsWinData = new TournamentsWinData()
        };
    }
}
