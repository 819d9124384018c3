// SKELETON
using System;
using Npgsql;

namespace ZenreVex.Database
{
    public static class DatabaseService
    {
        public const string BuiltHandsCountKey = "built_hands_count";

        public static bool IsHandHistoryConstistent;
        public static bool IsPlayersPdiConsistent;

        public static bool IsDatabaseEmpty()
        {
            using (var connection = ConnectionProvider.GetConnection())
            using (var command = new NpgsqlCommand("SELECT NOT EXISTS (SELECT 1 FROM hands)", connection))
                return (bool)command.ExecuteScalar();
        }

        public static void IncrementValue(string key, int value)
        {
            using (var connection = ConnectionProvider.GetConnection())
            using (var command = new NpgsqlCommand("INSERT INTO key_values (key, value) VALUES (@key, @value) ON CONFLICT (key) DO UPDATE SET value = key_values.value + @value", connection))
            {
                command.Parameters.AddWithValue("key", key);
                command.Parameters.AddWithValue("value", (long)value);
                command.ExecuteNonQuery();
            }
        }

        public static int GetBuiltHandsCount()
        {
            using (var connection = ConnectionProvider.GetConnection())
            using (var command = new NpgsqlCommand("SELECT value FROM key_values WHERE key = @key", connection))
            {
                command.Parameters.AddWithValue("key", BuiltHandsCountKey);
                return Convert.ToInt32(command.ExecuteScalar() ?? 0);
            }
        }
    }
}
