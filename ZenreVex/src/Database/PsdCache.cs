using System.Collections.Generic;
using System.Linq;
using Common;
using Npgsql;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Statistics of players kept in memory while they are built, read from the player_statistics
    /// table on first use and written back by FlushAllItems.
    /// </summary>
    public class PsdCache
    {
        protected readonly Dictionary<NicknameRoom, PlayersStatisticsData> CachedItems = new Dictionary<NicknameRoom, PlayersStatisticsData>();

        public bool IsEmpty
        {
            get
            {
                lock (CachedItems)
                    return CachedItems.Count == 0;
            }
        }

        /// <summary>
        /// The cached statistics of the player, loaded by LoadItem and kept when not cached yet.
        /// </summary>
        public PlayersStatisticsData GetItem(NicknameRoom player)
        {
            lock (CachedItems)
            {
                if (!CachedItems.TryGetValue(player, out var psd))
                {
                    psd = LoadItem(player);
                    CachedItems.Add(player, psd);
                }

                return psd;
            }
        }

        /// <summary>
        /// The statistics of the player, cached or stored, without caching them; null when there
        /// are none.
        /// </summary>
        public PlayersStatisticsData GetPsd(NicknameRoom player)
        {
            lock (CachedItems)
            {
                if (CachedItems.TryGetValue(player, out var psd))
                    return psd;
            }

            return ReadPsd(player);
        }

        /// <summary>
        /// Whether a cached item was changed by the auto-import and so is not saved yet.
        /// </summary>
        public bool HasChangedAfterAutoImport()
        {
            lock (CachedItems)
                return CachedItems.Values.Any(x => x.IsChangedByAutoImport);
        }

        /// <summary>
        /// The stored statistics of the player, or new empty ones.
        /// </summary>
        public virtual PlayersStatisticsData LoadItem(NicknameRoom player)
        {
            return ReadPsd(player) ?? new PlayersStatisticsData { Player = player };
        }

        /// <summary>
        /// Stores the statistics in place of the player's stored ones, the parts saved apart
        /// included, since they were read into it.
        /// </summary>
        public virtual void SavePsd(PlayersStatisticsData psd)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       @"INSERT INTO player_statistics (room_id, nickname, data, winnings) VALUES (@room, @nickname, @data, @winnings)
ON CONFLICT (room_id, nickname) DO UPDATE SET data = EXCLUDED.data, winnings = EXCLUDED.winnings;
DELETE FROM player_statistics_partial WHERE room_id = @room AND nickname = @nickname", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("room", (int)psd.Player.Room));
                command.Parameters.Add(new NpgsqlParameter<string>("nickname", psd.Player.Nickname));
                command.Parameters.Add(new NpgsqlParameter<byte[]>("data", ProtoHelper.SerializeToBytes(psd)));
                command.Parameters.Add(new NpgsqlParameter<byte[]>("winnings", ProtoHelper.SerializeToBytes(psd.WinnningsSummary)));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Saves every cached item and empties the cache. The cache stays locked meanwhile, so no
        /// item is read from the database before it is saved; if a save fails, the items stay.
        /// </summary>
        public virtual void FlushAllItems()
        {
            lock (CachedItems)
            {
                foreach (var psd in CachedItems.Values)
                {
                    lock (psd)
                    {
                        SavePsd(psd);
                    }
                }

                CachedItems.Clear();
            }
        }

        /// <summary>
        /// Forgets the cached statistics and deletes the stored ones.
        /// </summary>
        public void Clear()
        {
            lock (CachedItems)
            {
                CachedItems.Clear();
                using (var connection = ConnectionProvider.OpenConnection())
                using (var command = new NpgsqlCommand("DELETE FROM player_statistics; DELETE FROM player_statistics_partial", connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The stored statistics of the player: the full record with the parts that builds saved
        /// apart added to it; null when there are none.
        /// </summary>
        private static PlayersStatisticsData ReadPsd(NicknameRoom player)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       @"SELECT data FROM player_statistics WHERE room_id = @room AND nickname = @nickname
UNION ALL SELECT data FROM player_statistics_partial WHERE room_id = @room AND nickname = @nickname", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("room", (int)player.Room));
                command.Parameters.Add(new NpgsqlParameter<string>("nickname", player.Nickname));
                PlayersStatisticsData psd = null;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var part = ProtoHelper.Deserialize<PlayersStatisticsData>((byte[])reader[0]);
                        psd = psd == null ? part : psd.AddData(part);
                    }
                }

                if (psd == null)
                    return null;
                psd.Player = player;
                psd.IsPartial = false;
                return psd;
            }
        }
    }
}
