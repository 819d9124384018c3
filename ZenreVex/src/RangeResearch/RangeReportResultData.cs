using System.Collections.Generic;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The players a range report found and their statistics in its game type, added up as if
    /// they were one player.
    /// </summary>
    public class RangeReportResultData
    {
        public List<NicknameRoom> Players = new List<NicknameRoom>();
        public GameTypeStatData Data;

        public int PlayersFound => Players.Count;
    }
}
