using System;
using System.Collections.Generic;
using Npgsql;
using ZenreVex.Database;

namespace ZenreVex.Import
{
    /// <summary>
    /// Reads hand histories with the tracker's query, which takes the date as @minDatePlayed and
    /// returns the texts in its first column.
    /// </summary>
    public class SideTrackerDbService : ISideTrackerDbService
    {
        private readonly string _connectionString;
        private readonly string _handsQuery;

        public SideTrackerDbService(DatabaseTypes databaseType, string connectionString, string handsQuery)
        {
            DatabaseType = databaseType;
            _connectionString = connectionString;
            _handsQuery = handsQuery;
        }

        public DatabaseTypes DatabaseType { get; }

        /// <summary>
        /// An iterator: the connection opens only when enumeration starts. It closes when
        /// enumeration ends or the enumerator is disposed, including after an early stop.
        /// </summary>
        public IEnumerable<string> GetAllHands(DateTime minDatePlayed)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(_handsQuery, connection))
                {
                    command.Parameters.AddWithValue("minDatePlayed", minDatePlayed);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            yield return reader.GetString(0);
                    }
                }
            }
        }
    }
}
