using System;
using System.Collections.Concurrent;
using Npgsql;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Stores in the tournaments table each tournament the imported hands show.
    /// </summary>
    public class TournamentInfoRepository
    {
        private readonly ConcurrentDictionary<(Rooms Room, int TournamentId), TournamentInfo> _tournaments = new ConcurrentDictionary<(Rooms Room, int TournamentId), TournamentInfo>();

        /// <summary>
        /// Stores the tournament of the hand unless it is stored already.
        /// </summary>
        public void OnHandImported(Hand hand)
        {
            var info = hand.TournamentInfo;
            var key = (hand.Room, info.TournamentId);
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

            _tournaments[key] = info;
        }
    }
}
