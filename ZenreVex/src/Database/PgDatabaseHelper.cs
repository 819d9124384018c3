using System.Collections.Generic;
using Npgsql;
using ZenreVex.Config;

namespace ZenreVex.Database
{
    /// <summary>
    /// Work on a server as a whole: its databases and its version.
    /// </summary>
    public static class PgDatabaseHelper
    {
        /// <summary>
        /// The database every server has, used to reach the server when the program's database
        /// may not exist.
        /// </summary>
        private const string MaintenanceDatabase = "postgres";

        public static bool DatabaseExists(string databaseName, ServerConnection serverConnection)
        {
            using (var connection = new NpgsqlConnection(serverConnection.GetConnectionString(MaintenanceDatabase)))
            using (var command = new NpgsqlCommand("SELECT EXISTS (SELECT 1 FROM pg_database WHERE datname = @name)", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<string>("name", databaseName));
                connection.Open();
                return (bool)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The names of the server's databases, template databases left out.
        /// </summary>
        public static List<string> GetDatabaseNames(ServerConnection serverConnection)
        {
            var names = new List<string>();
            using (var connection = new NpgsqlConnection(serverConnection.GetConnectionString(MaintenanceDatabase)))
            using (var command = new NpgsqlCommand("SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                }
            }

            return names;
        }

        public static void CreateDatabase(ServerConnection serverConnection, string databaseName)
        {
            ExecuteOnServer(serverConnection, "CREATE DATABASE " + QuoteIdentifier(databaseName));
        }

        public static void DropDatabase(ServerConnection serverConnection, string databaseName)
        {
            // Idle pooled connections to the database would make the server refuse to drop it.
            using (var connection = new NpgsqlConnection(serverConnection.GetConnectionString(databaseName)))
            {
                NpgsqlConnection.ClearPool(connection);
            }

            ExecuteOnServer(serverConnection, "DROP DATABASE " + QuoteIdentifier(databaseName));
        }

        /// <summary>
        /// The version of the server of the program's database, e.g. "15.4".
        /// </summary>
        public static string GetVersion()
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("SHOW server_version", connection))
            {
                return (string)command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The text made fit to stand between single quotes in SQL: each quote is doubled.
        /// </summary>
        public static string ReplacePgChars(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// A database name as an SQL identifier; names cannot be passed as parameters.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static void ExecuteOnServer(ServerConnection serverConnection, string sql)
        {
            using (var connection = new NpgsqlConnection(serverConnection.GetConnectionString(MaintenanceDatabase)))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
