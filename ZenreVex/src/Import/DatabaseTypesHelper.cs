using Npgsql;
using ZenreVex.Database;

namespace ZenreVex.Import
{
    /// <summary>
    /// Tells the trackers' databases apart by their tables.
    /// </summary>
    public static class DatabaseTypesHelper
    {
        public const DatabaseTypes AllDatabaseTypes = DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4;

        /// <summary>
        /// PokerTracker 4 keeps cash hands in cash_hand_histories; Holdem Manager keeps hands in
        /// handhistories, and version 2 also has compiledplayerresults. Null for any other
        /// database.
        /// </summary>
        public static DatabaseTypes? GetDatabaseType(string connectionString)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();

                if (TableExists(connection, "cash_hand_histories"))
                    return DatabaseTypes.PT4;
                if (!TableExists(connection, "handhistories"))
                    return null;
                return TableExists(connection, "compiledplayerresults") ? DatabaseTypes.HM2 : DatabaseTypes.HM1;
            }
        }

        private static bool TableExists(NpgsqlConnection connection, string tableName)
        {
            using (var command = new NpgsqlCommand("SELECT EXISTS (SELECT 1 FROM information_schema.tables WHERE table_name = @tableName)", connection))
            {
                command.Parameters.AddWithValue("tableName", tableName);
                return (bool)command.ExecuteScalar();
            }
        }
    }
}
