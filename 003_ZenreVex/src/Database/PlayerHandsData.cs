// SKELETON
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PlayerHandsData
    {
        public NicknameRoom Player;
        public PlayerWinningsSummary WinningsSummary;
    }
}
