// SKELETON
using Npgsql;

namespace ZenreVex.Database
{
    public static class ConnectionProvider
    {
        public static string ConnectionString;

        /// <summary>
        /// A new opened connection to the program's database.
        /// </summary>
        public static NpgsqlConnection GetConnection()
        {
            var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }
    }
}
