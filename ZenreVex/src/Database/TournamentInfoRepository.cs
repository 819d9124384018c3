using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Npgsql;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Stores in the tournaments table each tournament the imported hands show, and reads them
    /// back by StartLoading, so that a tournament can be looked up by its id.
    /// </summary>
    public class TournamentInfoRepository
    {
        /// <summary>
        /// Keyed by room and id. This is the map that decides whether a hand's tournament is
        /// already stored.
        /// </summary>
        private readonly ConcurrentDictionary<(Rooms Room, int TournamentId), TournamentInfo> _tournaments = new ConcurrentDictionary<(Rooms Room, int TournamentId), TournamentInfo>();
        /// <summary>
        /// Keyed by id alone. Same-id tournaments of different rooms share one entry: loading keeps
        /// the first, importing overwrites.
        /// </summary>
        private readonly ConcurrentDictionary<int, TournamentInfo> _tournamentsById = new ConcurrentDictionary<int, TournamentInfo>();
        private Task _loading = Task.CompletedTask;

        public bool IsLoading => !_loading.IsCompleted;

        /// <summary>
        /// Reads every stored tournament in the background.
        /// </summary>
        public void StartLoading()
        {
            // Each call replaces _loading, so IsLoading and WaitUntilLoadedAsync follow the latest
            // load. A failed read surfaces through that task.
            _loading = Task.Run(() =>
            {
                using (var connection = ConnectionProvider.OpenConnection())
                using (var command = new NpgsqlCommand(
                           "SELECT room_id, tournament_id, currency, buy_in, rake, is_mtt, is_double_or_nothing, has_bounty, is_limit, is_omaha, table_size FROM tournaments", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var info = new TournamentInfo
                        {
                            Room = (Rooms)reader.GetInt32(0),
                            TournamentId = reader.GetInt32(1),
                            Currency = (Currencies)reader.GetInt32(2),
                            BuyIn = reader.IsDBNull(3) ? (double?)null : reader.GetDouble(3),
                            Rake = reader.IsDBNull(4) ? (double?)null : reader.GetDouble(4),
                            IsMtt = reader.IsDBNull(5) ? (bool?)null : reader.GetBoolean(5),
                            IsDoubleOrNothing = reader.GetBoolean(6),
                            HasBounty = reader.GetBoolean(7),
                            IsLimit = reader.GetBoolean(8),
                            IsOmaha = reader.GetBoolean(9),
                            TableSize = reader.GetInt32(10)
                        };
                        // TryAdd keeps any entry that OnHandImported stored while the load was
                        // running.
                        _tournaments.TryAdd((info.Room, info.TournamentId), info);
                        _tournamentsById.TryAdd(info.TournamentId, info);
                    }
                }
            });
        }

        public Task WaitUntilLoadedAsync()
        {
            return _loading;
        }

        /// <summary>
        /// The tournament of the id, as loaded or imported since; null when unknown.
        /// </summary>
        public TournamentInfo GetTournamentInfo(int tournamentId)
        {
            return _tournamentsById.TryGetValue(tournamentId, out var info) ? info : null;
        }

        /// <summary>
        /// Stores the tournament of the hand unless it is stored already.
        /// </summary>
        public void OnHandImported(Hand hand)
        {
            // The hand must carry tournament info, since it is dereferenced without a check.
            var info = hand.TournamentInfo;
            var key = (hand.Room, info.TournamentId);
            // Known tournaments skip the database. If two threads both pass this check, ON
            // CONFLICT turns the second insert into a no-op.
            if (_tournaments.ContainsKey(key))
                return;

            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       @"INSERT INTO tournaments (room_id, tournament_id, currency, buy_in, rake, is_mtt, is_double_or_nothing, has_bounty, is_limit, is_omaha, table_size)
VALUES (@room, @tournament, @currency, @buyIn, @rake, @isMtt, @isDoubleOrNothing, @hasBounty, @isLimit, @isOmaha, @tableSize)
ON CONFLICT (room_id, tournament_id) DO NOTHING", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("room", (int)hand.Room));
                command.Parameters.Add(new NpgsqlParameter<int>("tournament", info.TournamentId));
                command.Parameters.Add(new NpgsqlParameter<int>("currency", (int)info.Currency));
                // A null nullable boxes to null, so DBNull stands in to store SQL NULL.
                command.Parameters.AddWithValue("buyIn", (object)info.BuyIn ?? DBNull.Value);
                command.Parameters.AddWithValue("rake", (object)info.Rake ?? DBNull.Value);
                command.Parameters.AddWithValue("isMtt", (object)info.IsMtt ?? DBNull.Value);
                command.Parameters.Add(new NpgsqlParameter<bool>("isDoubleOrNothing", info.IsDoubleOrNothing));
                command.Parameters.Add(new NpgsqlParameter<bool>("hasBounty", info.HasBounty));
                command.Parameters.Add(new NpgsqlParameter<bool>("isLimit", info.IsLimit));
                command.Parameters.Add(new NpgsqlParameter<bool>("isOmaha", info.IsOmaha));
                command.Parameters.Add(new NpgsqlParameter<int>("tableSize", info.TableSize));
                command.ExecuteNonQuery();
            }

            // Cached only after the insert succeeds, so a failing insert leaves the tournament
            // unknown and a later hand tries again.
            _tournaments[key] = info;
            _tournamentsById[info.TournamentId] = info;
        }
    }
}
