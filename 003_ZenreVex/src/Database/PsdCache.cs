// SKELETON
using System.Collections.Generic;
using Npgsql;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    public class PsdCache
    {
        protected readonly Dictionary<NicknameRoom, PlayersStatisticsData> CachedItems = new Dictionary<NicknameRoom, PlayersStatisticsData>();

        public bool IsEmpty
        {
            get { lock (CachedItems) return CachedItems.Count == 0; }
        }

        public virtual PlayersStatisticsData LoadItem(NicknameRoom player) { return null; }
        public virtual void SavePsd(PlayersStatisticsData psd) { }
        public virtual void FlushAllItems() { }

        /// <summary>
        /// The cached statistics of the player, loaded and cached on first request.
        /// </summary>
        public PlayersStatisticsData GetItem(NicknameRoom player)
        {
            lock (CachedItems)
            {
                if (!CachedItems.TryGetValue(player, out var psd))
                    CachedItems.Add(player, psd = LoadItem(player));
                return psd;
            }
        }

        public PlayersStatisticsData GetPsd(NicknameRoom player)
        {
            return GetItem(player);
        }

        /// <summary>
        /// Forgets and deletes every player's statistics.
        /// </summary>
        public void Clear()
        {
            lock (CachedItems)
                CachedItems.Clear();

            using (var connection = ConnectionProvider.GetConnection())
            using (var command = new NpgsqlCommand("DELETE FROM players_statistics", connection))
                command.ExecuteNonQuery();
        }
    }
}
