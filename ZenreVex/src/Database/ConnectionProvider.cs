using Npgsql;

namespace ZenreVex.Database
{
    /// <summary>
    /// Opens connections to the database the program works with, as named by IConnectionProvider.
    /// </summary>
    public static class ConnectionProvider
    {
        public static IConnectionProvider IConnectionProvider { get; set; }

        /// <summary>
        /// An opened connection; the caller disposes it.
        /// </summary>
        public static NpgsqlConnection OpenConnection()
        {
            var connection = new NpgsqlConnection(IConnectionProvider.ConnectionString);
            connection.Open();
            return connection;
        }
    }
}
