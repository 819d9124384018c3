using System;
using Common;
using Npgsql;
using NpgsqlTypes;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
    /// <summary>
    /// Writes partial statistics into player_statistics_partial through one binary COPY; the rows
    /// are committed on Dispose.
    /// </summary>
    public class SavePsdCachePartialCopyIn : IDisposable
    {
        private readonly NpgsqlConnection _connection;
        private readonly NpgsqlBinaryImporter _importer;

        public SavePsdCachePartialCopyIn()
        {
            _connection = ConnectionProvider.OpenConnection();
            // The connection stays open for the whole COPY and serves no other command until
            // Dispose.
            _importer = _connection.BeginBinaryImport("COPY player_statistics_partial (room_id, nickname, data, winnings) FROM STDIN (FORMAT BINARY)");
        }

        public void Write(PlayersStatisticsData psd)
        {
            // Values must be written in the order the COPY lists its columns: room_id, nickname,
            // data, winnings.
            _importer.StartRow();
            _importer.Write((int)psd.Player.Room, NpgsqlDbType.Integer);
            _importer.Write(psd.Player.Nickname, NpgsqlDbType.Text);
            _importer.Write(ProtoHelper.SerializeToBytes(psd), NpgsqlDbType.Bytea);
            _importer.Write(ProtoHelper.SerializeToBytes(psd.WinnningsSummary), NpgsqlDbType.Bytea);
        }

        public void Dispose()
        {
            try
            {
                // Complete commits the rows. If it is never reached, disposing the importer
                // cancels the COPY and no rows are kept. The finally block releases the connection
                // even when Complete throws.
                _importer.Complete();
            }
            finally
            {
                _importer.Dispose();
                _connection.Dispose();
            }
        }
    }
}
