// SKELETON
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PsdCache
    {
        public virtual PlayersStatisticsData LoadItem(NicknameRoom player) { return null; }
        public virtual void SavePsd(PlayersStatisticsData psd) { }
        public virtual void FlushAllItems() { }
        public PlayersStatisticsData GetPsd(NicknameRoom player) { return LoadItem(player); }
    }
}
