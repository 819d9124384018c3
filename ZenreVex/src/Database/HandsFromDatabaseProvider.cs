using System.Collections.Generic;
using System.Linq;
using Npgsql;
using ZenreVex.Import;
using ZenreVex.Import.Entities;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
    /// <summary>
    /// Reads hands by their ids from the hands table.
    /// </summary>
    public static class HandsFromDatabaseProvider
    {
        /// <summary>
        /// The hand of the id; null when it is not in the database or can't be parsed.
        /// </summary>
        public static Hand GetHand(int handId)
        {
            return ToHandsFromDatabase(new[] { handId }, false, false).FirstOrDefault();
        }

        /// <summary>
        /// The hands of the ids that are in the database and can be parsed; ids of 0 (hands not
        /// kept) are left out. newestFirst orders them by date, the newest first; distinct reads a
        /// hand named twice only once.
        /// </summary>
        public static List<Hand> ToHandsFromDatabase(IEnumerable<int> handIds, bool newestFirst, bool distinct)
        {
            var ids = handIds.Where(x => x != 0);
            if (distinct)
                ids = ids.Distinct();
            var idsArray = ids.ToArray();
            var hands = new List<Hand>();
            if (idsArray.Length == 0)
                return hands;

            var byId = new Dictionary<int, Hand>();
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("SELECT id, room_id, hand_history FROM hands WHERE id = ANY(@handIds)", connection))
            {
                command.Parameters.AddWithValue("handIds", idsArray.Distinct().ToArray());
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var hand = UnbuiltHandsProvider.ToHand(new HandHistoryFromDb
                        {
                            HhDatabaseId = reader.GetInt32(0),
                            Room = (Rooms)reader.GetInt32(1),
                            Hh = reader.GetString(2)
                        });
                        if (hand != null)
                            byId[reader.GetInt32(0)] = hand;
                    }
                }
            }

            foreach (var id in idsArray)
            {
                Hand hand;
                if (byId.TryGetValue(id, out hand))
                    hands.Add(hand);
            }
            return newestFirst ? hands.OrderByDescending(x => x.DatePlayed).ToList() : hands;
        }
    }
}
