using System;
using Npgsql;
using ZenreVex.Config;
using ZenreVex.Database;

namespace ZenreVex.Import
{
    /// <summary>
    /// Reading hands from the database of Holdem Manager 1 or 2 or PokerTracker 4.
    /// </summary>
    public static class SideTrackersHelper
    {
        /// <summary>
        /// Holdem Manager keeps every hand in one table with its timestamp, so hands come back
        /// oldest first.
        /// </summary>
        private const string HoldemManagerHandsQuery =
            "SELECT handhistory FROM handhistories WHERE handtimestamp >= @minDatePlayed ORDER BY handtimestamp";

        /// <summary>
        /// PokerTracker 4 keeps cash and tournament hands in separate tables. UNION ALL takes both
        /// halves with no overall order, and each half needs the date parameter.
        /// </summary>
        private const string PokerTracker4HandsQuery =
            "SELECT h.history FROM cash_hand_histories h JOIN cash_hand_summary s ON s.id_hand = h.id_hand WHERE s.date_played >= @minDatePlayed " +
            "UNION ALL " +
            "SELECT h.history FROM tourney_hand_histories h JOIN tourney_hand_summary s ON s.id_hand = h.id_hand WHERE s.date_played >= @minDatePlayed";

        /// <summary>
        /// Throws when the database is not one of those trackers'.
        /// </summary>
        public static ISideTrackerDbService GetSideTrackerService(ServerConnection serverConnection, string databaseName)
        {
            var connectionString = serverConnection.GetConnectionString(databaseName);
            // A null type means the database belongs to neither tracker, so no service is built
            // for it.
            var databaseType = DatabaseTypesHelper.GetDatabaseType(connectionString)
                               ?? throw new InvalidOperationException($"{databaseName} is not a database of Holdem Manager or PokerTracker 4");

            // Every type other than PT4 gets the Holdem Manager query.
            return new SideTrackerDbService(databaseType, connectionString,
                databaseType == DatabaseTypes.PT4 ? PokerTracker4HandsQuery : HoldemManagerHandsQuery);
        }

        /// <summary>
        /// The tracker's name, e.g. "PT4".
        /// </summary>
        public static string GetSideTracker(ISideTrackerDbService sideTrackerDbService)
        {
            return sideTrackerDbService.DatabaseType.ToString();
        }
    }
}
