using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Npgsql;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import.Entities;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Import
{
    /// <summary>
    /// Reads the hands table: a hand is unbuilt until a build has passed it.
    /// </summary>
    public class UnbuiltHandsProvider : IUnbuiltHandsProvider
    {
        /// <summary>
        /// The game type of hands that fit no configured one.
        /// </summary>
        private static readonly GameTypeOption AnyGameTypeOption = new GameTypeOption();

        /// <summary>
        /// Counts unbuilt hands of any date.
        /// </summary>
        public int GetUnbuiltHandsCount()
        {
            return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM hands WHERE NOT is_built", null));
        }

        /// <summary>
        /// Counts only hands played on or after minDatePlayed.
        /// </summary>
        public int GetUnbuiltHandsCount(DateTime minDatePlayed)
        {
            return Convert.ToInt32(ExecuteScalar("SELECT count(*) FROM hands WHERE NOT is_built AND date_played >= @minDatePlayed", minDatePlayed));
        }

        public IEnumerable<Hand> GetUnbuiltHands()
        {
            // Ordered by id, so the last hand yielded has the highest id seen so far, which is the
            // kind of bound SetHandsBuilt takes.
            return ReadHands("SELECT id, room_id, hand_history FROM hands WHERE NOT is_built ORDER BY id", null);
        }

        public IEnumerable<Hand> GetUnbuiltHands(DateTime minDatePlayed)
        {
            return ReadHands("SELECT id, room_id, hand_history FROM hands WHERE NOT is_built AND date_played >= @minDatePlayed ORDER BY id", minDatePlayed);
        }

        public bool HasUnbuiltHands()
        {
            return (bool)ExecuteScalar("SELECT EXISTS (SELECT 1 FROM hands WHERE NOT is_built)", null);
        }

        public bool HasBuiltHands()
        {
            return (bool)ExecuteScalar("SELECT EXISTS (SELECT 1 FROM hands WHERE is_built)", null);
        }

        /// <summary>
        /// Marks every unbuilt hand with an id at most maxHandId, whatever its date and whether or
        /// not it parsed.
        /// </summary>
        public void SetHandsBuilt(int maxHandId)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("UPDATE hands SET is_built = true WHERE id <= @maxHandId AND NOT is_built", connection))
            {
                command.Parameters.AddWithValue("maxHandId", maxHandId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Wipes every built statistic, so every hand is unbuilt again.
        /// </summary>
        public static void ClearAllStatistics()
        {
            // Clears the flag first, so every hand counts as unbuilt again before the cache and
            // counter are reset.
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("UPDATE hands SET is_built = false WHERE is_built", connection))
                command.ExecuteNonQuery();

            Workflow.Get<PsdCache>().Clear();
            // Lowers the stored count by its own value, which brings it to zero. For example, 500
            // built hands means an increment of -500.
            DatabaseService.IncrementValue(DatabaseService.BuiltHandsCountKey, -DatabaseService.GetBuiltHandsCount());
        }

        /// <summary>
        /// The hand as the build needs it: processed, with its id and the first game type it fits.
        /// </summary>
        internal static Hand ToHand(HandHistoryFromDb handHistory)
        {
            // A null result means the text is not a readable hand, and callers skip it.
            var hand = Hand.FromHandHistoryUnprocessed(handHistory.Hh);
            if (hand == null)
                return null;

            hand.IdInDatabase = handHistory.HhDatabaseId;
            // Takes the first configured game type the hand fits, or AnyGameTypeOption when none
            // fits, so this is never null afterwards.
            hand.GameTypeOption = ConfigGameTypes.I.GetGameTypeOption(hand) ?? AnyGameTypeOption;
            hand.Process(RegHelperProvider.Current);
            return hand;
        }

        /// <summary>
        /// Lazy: the connection and reader stay open until enumeration ends or the enumerator is
        /// disposed.
        /// </summary>
        private static IEnumerable<Hand> ReadHands(string sql, DateTime? minDatePlayed)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(sql, connection))
            {
                // Only the date-filtered queries use @minDatePlayed. A null date adds no
                // parameter.
                if (minDatePlayed != null)
                    command.Parameters.AddWithValue("minDatePlayed", minDatePlayed.Value);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var hand = ToHand(new HandHistoryFromDb
                        {
                            HhDatabaseId = reader.GetInt32(0),
                            Room = (Rooms)reader.GetInt32(1),
                            Hh = reader.GetString(2)
                        });

                        // Unreadable hands are dropped, so the unbuilt count can exceed the number
                        // of hands yielded.
                        if (hand != null)
                            yield return hand;
                    }
                }
            }
        }

        /// <summary>
        /// PostgreSQL returns count(*) as a bigint, so the count callers convert it to int.
        /// </summary>
        private static object ExecuteScalar(string sql, DateTime? minDatePlayed)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(sql, connection))
            {
                if (minDatePlayed != null)
                    command.Parameters.AddWithValue("minDatePlayed", minDatePlayed.Value);
                return command.ExecuteScalar();
            }
        }
    }
}
