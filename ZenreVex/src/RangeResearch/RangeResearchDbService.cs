using System.Collections.Generic;
using System.Linq;
using Common;
using Npgsql;
using ZenreVex.Database;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// Keeps range report results in the program's PostgreSQL database: the counts in
    /// range_reports and the players found in range_report_players. The players' statistics are
    /// read again from the statistics cache when a result is opened.
    /// </summary>
    public class RangeResearchDbService : IRangeResearchDbService
    {
        /// <summary>
        /// Returns null when no row has this id. The counts come back in the order of the SELECT
        /// columns.
        /// </summary>
        public RangeReportResultHeader GetReportHeader(int reportId)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("SELECT players_found, players_processed, players_loaded FROM range_reports WHERE report_id = @id", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("id", reportId));
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new RangeReportResultHeader(reportId, reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2));
                }
            }
        }

        /// <summary>
        /// Returns null for a report that was never saved, so no player list is read for it. A
        /// player missing from the statistics cache adds nothing to the total but still counts for
        /// the observer, so its calls match the number of players listed.
        /// </summary>
        public RangeReportResultData GetReportData(int reportId, int gameTypeId, IReportLoadingObserver observer)
        {
            if (GetReportHeader(reportId) == null)
                return null;

            var result = new RangeReportResultData();
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("SELECT room_id, nickname FROM range_report_players WHERE report_id = @id", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("id", reportId));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Players.Add(reader.GetString(1).ToNicknameRoom((Rooms)reader.GetInt32(0)));
                }
            }

            var psdCache = Workflow.GetOrThrow<PsdCache>();
            var total = new PlayersStatisticsData();
            foreach (var player in result.Players)
            {
                var psd = psdCache.GetPsd(player);
                if (psd != null)
                {
                    // A copy is added up, so cached statistics stay as they are.
                    lock (psd)
                        total.AddData(ProtoHelper.Deserialize<PlayersStatisticsData>(ProtoHelper.SerializeToBytes(psd)));
                }
                observer?.OnPlayerDataLoaded();
            }

            // The total covers every game type; only the one asked for is kept.
            result.Data = total.GetGameTypeStatData(gameTypeId);
            return result;
        }

        /// <summary>
        /// Replaces any earlier result with this id. The delete and the inserts share one
        /// transaction, so a failure leaves the earlier result as it was. With no data, the counts
        /// are saved with no player rows.
        /// </summary>
        public void SaveReport(RangeReportResult result)
        {
            var players = result.Data?.Players ?? new List<NicknameRoom>();
            using (var connection = ConnectionProvider.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                Delete(connection, transaction, result.Header.ReportId);
                using (var command = new NpgsqlCommand(
                           @"INSERT INTO range_reports (report_id, players_found, players_processed, players_loaded) VALUES (@id, @found, @processed, @loaded);
INSERT INTO range_report_players (report_id, room_id, nickname) SELECT @id, unnest(@rooms), unnest(@nicknames)", connection, transaction))
                {
                    command.Parameters.Add(new NpgsqlParameter<int>("id", result.Header.ReportId));
                    command.Parameters.Add(new NpgsqlParameter<int>("found", result.Header.PlayersFound));
                    command.Parameters.Add(new NpgsqlParameter<int>("processed", result.Header.PlayersProcessed));
                    command.Parameters.Add(new NpgsqlParameter<int>("loaded", result.Header.PlayersLoaded));
                    // unnest pairs the i-th room with the i-th nickname, so both arrays must come
                    // from the same list in the same order. Empty arrays insert no player rows.
                    command.Parameters.Add(new NpgsqlParameter<int[]>("rooms", players.Select(x => (int)x.Room).ToArray()));
                    command.Parameters.Add(new NpgsqlParameter<string[]>("nicknames", players.Select(x => x.Nickname).ToArray()));
                    command.ExecuteNonQuery();
                }
                // Disposing an uncommitted transaction rolls back the delete too.
                transaction.Commit();
            }
        }

        public void DeleteReport(int reportId)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                Delete(connection, transaction, reportId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction and commits nothing itself. An id with no rows
        /// deletes nothing and doesn't fail.
        /// </summary>
        private static void Delete(NpgsqlConnection connection, NpgsqlTransaction transaction, int reportId)
        {
            using (var command = new NpgsqlCommand(
                       "DELETE FROM range_report_players WHERE report_id = @id; DELETE FROM range_reports WHERE report_id = @id", connection, transaction))
            {
                command.Parameters.Add(new NpgsqlParameter<int>("id", reportId));
                command.ExecuteNonQuery();
            }
        }
    }
}
