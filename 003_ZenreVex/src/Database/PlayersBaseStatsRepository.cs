using System.Collections.Concurrent;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Base stats of players kept in memory, one entry per nickname and room. Safe to read while
    /// another thread fills it.
    /// </summary>
    public class PlayersBaseStatsRepository
    {
        private readonly ConcurrentDictionary<(string Nickname, Rooms Room), PlayerBaseStats> _stats = new ConcurrentDictionary<(string Nickname, Rooms Room), PlayerBaseStats>();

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
        /// Blocks until the players' stats are loaded. They are set one by one as they are read,
        /// with no loading running in the background, so there is nothing to wait for.
        /// </summary>
        public void WaitLoadingPlayers()
        {
        }
    }
}
