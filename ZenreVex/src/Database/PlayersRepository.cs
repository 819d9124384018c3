using System.Collections.Generic;
using System.Linq;
using Common;
using Npgsql;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// The players that have built statistics, with their hands and winnings, as loaded by Load.
    /// </summary>
    public class PlayersRepository
    {
        private List<PlayerHandsData> _players = new List<PlayerHandsData>();

        public bool IsLoaded { get; private set; }

        public int PlayersCount => _players.Count;

        /// <summary>
        /// Each int count is cast to long before summing, so totals over many players cannot
        /// overflow int.
        /// </summary>
        public long CashHandsCount => _players.Sum(x => (long)x.WinningsSummary.CashWinData.HandsCount);

        public long TourneyHandsCount => _players.Sum(x => (long)x.WinningsSummary.TournamentsWinData.HandsCount);

        public bool CashHandsMoreThanTournaments => CashHandsCount > TourneyHandsCount;

        public IEnumerable<PlayerHandsData> GetAllPlayers()
        {
            return _players;
        }

        public bool ContainsPlayer(NicknameRoom player)
        {
            return _players.Any(x => x.Player == player);
        }

        /// <summary>
        /// The number of players with statistics in the database now, loaded or not.
        /// </summary>
        public int GetPlayersCount()
        {
            // UNION drops duplicates, so a player with both full and partial rows is counted once.
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       "SELECT count(*) FROM (SELECT room_id, nickname FROM player_statistics UNION SELECT room_id, nickname FROM player_statistics_partial) AS p",
                       connection))
            {
                // count(*) comes back as bigint, so it is unboxed as long before narrowing to int.
                return (int)(long)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads every player's winnings, adding up his full and partial statistics rows.
        /// </summary>
        public void Load()
        {
            var players = new Dictionary<NicknameRoom, PlayerHandsData>();
            // UNION ALL keeps every row, so a player's full and partial rows are both added into
            // one total below.
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       "SELECT room_id, nickname, winnings FROM player_statistics UNION ALL SELECT room_id, nickname, winnings FROM player_statistics_partial",
                       connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var player = new NicknameRoom { Room = (Rooms)reader.GetInt32(0), Nickname = reader.GetString(1) };
                    // A player's first row creates empty totals that later rows add to. Rows match
                    // by NicknameRoom equality as a dictionary key.
                    if (!players.TryGetValue(player, out var data))
                    {
                        data = new PlayerHandsData
                        {
                            Player = player,
                            WinningsSummary = new PlayerWinningsSummary { CashWinData = new PlayerStatisticsWinData(), TournamentsWinData = new TournamentsWinData() }
                        };
                        players.Add(player, data);
                    }

                    // Either part of a stored summary may be null. That part is then skipped, and
                    // the totals keep their empty data.
                    var winnings = ProtoHelper.Deserialize<PlayerWinningsSummary>((byte[])reader[2]);
                    if (winnings.CashWinData != null)
                        data.WinningsSummary.CashWinData.Add(winnings.CashWinData);
                    if (winnings.TournamentsWinData != null)
                        data.WinningsSummary.TournamentsWinData.Add(winnings.TournamentsWinData);
                }
            }

            // The list is replaced only after the whole read succeeds. A failing read leaves the
            // previous players and IsLoaded unchanged.
            _players = players.Values.ToList();
            IsLoaded = true;
        }
    }
}
