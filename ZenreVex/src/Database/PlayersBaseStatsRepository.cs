using System.Collections.Concurrent;
using System.Threading.Tasks;
using Npgsql;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Base stats of players kept in memory, one entry per nickname and room, filled from the
    /// players table by StartLoading. Safe to read while another thread fills it.
    /// </summary>
    public class PlayersBaseStatsRepository
    {
        private readonly ConcurrentDictionary<(string Nickname, Rooms Room), PlayerBaseStats> _stats = new ConcurrentDictionary<(string Nickname, Rooms Room), PlayerBaseStats>();
        private Task _loading = Task.CompletedTask;

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Stats of the player, or null when none are kept for him.
        /// </summary>
        public PlayerBaseStats Get(string nickname, Rooms room)
        {
            _stats.TryGetValue((nickname, room), out PlayerBaseStats stats);
            return stats;
        }

        /// <summary>
        /// Keeps the stats of the player, replacing any kept before.
        /// </summary>
        public void Set(string nickname, Rooms room, PlayerBaseStats stats)
        {
            _stats[(nickname, room)] = stats;
        }

        /// <summary>
        /// Reads the players table on a pool thread. Stats set meanwhile are newer and are kept.
        /// </summary>
        public void StartLoading()
        {
            _loading = Task.Run(() =>
            {
                using (var connection = ConnectionProvider.OpenConnection())
                using (var command = new NpgsqlCommand(
                           "SELECT room_id, nickname, vpip_cases, pfr_cases, vpip_opps, limp_cases, limp_opps, hands FROM players", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        _stats.TryAdd((reader.GetString(1), (Rooms)reader.GetInt32(0)), new PlayerBaseStats
                        {
                            VpipCases = reader.GetInt32(2),
                            PfrCases = reader.GetInt32(3),
                            VpipOpps = reader.GetInt32(4),
                            LimpCases = reader.GetInt32(5),
                            LimpOpps = reader.GetInt32(6),
                            Hands = reader.GetInt32(7)
                        });
                    }
                }

                IsLoaded = true;
            });
        }

        /// <summary>
        /// Blocks until the loading started by StartLoading ends; rethrows its failure.
        /// </summary>
        public void WaitLoadingPlayers()
        {
            _loading.Wait();
        }
    }
}
