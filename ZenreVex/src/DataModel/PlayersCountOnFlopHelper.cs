using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    public static class PlayersCountOnFlopHelper
    {
        /// <summary>
        /// Fewer than two players (no flop seen) give None, more than three give FourOrMore.
        /// </summary>
        public static PlayersCountOnFlop ToPlayersCountOnFlop(int playersCount)
        {
            if (playersCount < 2)
                return PlayersCountOnFlop.None;
            if (playersCount == 2)
                return PlayersCountOnFlop.Two;
            if (playersCount == 3)
                return PlayersCountOnFlop.Three;
            return PlayersCountOnFlop.FourOrMore;
        }
    }
}
