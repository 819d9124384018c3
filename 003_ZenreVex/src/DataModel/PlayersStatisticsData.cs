// SKELETON
using ProtoBuf;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayersStatisticsData
    {
        public NicknameRoom Player;
        public bool IsPartial;
        public bool IsChangedByAutoImport;
        public PlayerWinningsSummary WinnningsSummary;
    }
}
