using System;
using Npgsql;
using ZenreVex.Config;

namespace ZenreVex.Database
{
    /// <summary>
    /// Creates and versions the schema of the program's database and keeps its key/values: the
    /// built hands counter and the consistency flags.
    /// </summary>
    public static class DatabaseService
    {
        public const string BuiltHandsCountKey = "BuiltHandsCount";
        private const string DatabaseVersionKey = "DatabaseVersion";
        private const string HandHistoryConsistentKey = "HandHistoryConsistent";
        private const string PlayersPdiConsistentKey = "PlayersPdiConsistent";

        /// <summary>
        /// The schema changes in order: the database is at version N once the first N have run.
        /// </summary>
        private static readonly string[] Updates =
        {
            @"
CREATE TABLE key_values (
    key text PRIMARY KEY,
    value bigint NOT NULL
);

CREATE TABLE hands (
    id serial PRIMARY KEY,
    room_id integer NOT NULL,
    game_number bigint NOT NULL,
    date_played timestamp NOT NULL,
    is_built boolean NOT NULL DEFAULT false,
    hand_history text NOT NULL,
    UNIQUE (room_id, game_number)
);

CREATE TABLE players (
    room_id integer NOT NULL,
    nickname text NOT NULL,
    vpip_cases integer NOT NULL DEFAULT 0,
    pfr_cases integer NOT NULL DEFAULT 0,
    vpip_opps integer NOT NULL DEFAULT 0,
    limp_cases integer NOT NULL DEFAULT 0,
    limp_opps integer NOT NULL DEFAULT 0,
    hands integer NOT NULL DEFAULT 0,
    PRIMARY KEY (room_id, nickname)
);

CREATE TABLE player_statistics (
    room_id integer NOT NULL,
    nickname text NOT NULL,
    data bytea NOT NULL,
    winnings bytea NOT NULL,
    PRIMARY KEY (room_id, nickname)
);

CREATE TABLE player_statistics_partial (
    room_id integer NOT NULL,
    nickname text NOT NULL,
    data bytea NOT NULL,
    winnings bytea NOT NULL
);

CREATE TABLE tournaments (
    room_id integer NOT NULL,
    tournament_id integer NOT NULL,
    currency integer NOT NULL,
    buy_in double precision,
    rake double precision,
    is_mtt boolean,
    is_double_or_nothing boolean NOT NULL,
    has_bounty boolean NOT NULL,
    is_limit boolean NOT NULL,
    is_omaha boolean NOT NULL,
    table_size integer NOT NULL,
    PRIMARY KEY (room_id, tournament_id)
);

INSERT INTO key_values (key, value) VALUES
    ('BuiltHandsCount', 0),
    ('HandHistoryConsistent', 1),
    ('PlayersPdiConsistent', 1);
",
            @"
CREATE TABLE range_reports (
    report_id integer PRIMARY KEY,
    players_found integer NOT NULL,
    players_processed integer NOT NULL,
    players_loaded integer NOT NULL
);

CREATE TABLE range_report_players (
    report_id integer NOT NULL,
    room_id integer NOT NULL,
    nickname text NOT NULL
);

CREATE INDEX range_report_players_report_id ON range_report_players (report_id);
"
        };

        /// <summary>
        /// Whether the hand histories in the database are whole; stored, so it outlives the run.
        /// </summary>
        public static bool IsHandHistoryConstistent
        {
            get { return GetValue(HandHistoryConsistentKey) == 1; }
            set { SetValue(HandHistoryConsistentKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Whether the built statistics agree with the players' data; stored, so it outlives the
        /// run.
        /// </summary>
        public static bool IsPlayersPdiConsistent
        {
            get { return GetValue(PlayersPdiConsistentKey) == 1; }
            set { SetValue(PlayersPdiConsistentKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Whether the database on the server has its schema, i.e. UpdateDatabase has run on it.
        /// </summary>
        public static bool IsBuilt(ServerConnection serverConnection, string databaseName)
        {
            using (var connection = new NpgsqlConnection(serverConnection.GetConnectionString(databaseName)))
            {
                connection.Open();
                return GetDatabaseVersion(connection) > 0;
            }
        }

        /// <summary>
        /// Runs, each in its own transaction, the schema changes the database has not had yet.
        /// </summary>
        public static void UpdateDatabase()
        {
            using (var connection = ConnectionProvider.OpenConnection())
            {
                for (long version = GetDatabaseVersion(connection); version < Updates.Length; version++)
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var command = new NpgsqlCommand(Updates[version], connection, transaction))
                        {
                            command.ExecuteNonQuery();
                        }

                        SetValue(connection, DatabaseVersionKey, version + 1);
                        transaction.Commit();
                    }
                }
            }
        }

        public static bool IsDatabaseEmpty()
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand("SELECT NOT EXISTS (SELECT 1 FROM hands)", connection))
            {
                return (bool)command.ExecuteScalar();
            }
        }

        public static long GetBuiltHandsCount()
        {
            return GetValue(BuiltHandsCountKey);
        }

        /// <summary>
        /// Adds the number to the value of the key; a missing key starts from 0.
        /// </summary>
        public static void IncrementValue(string key, long value)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            using (var command = new NpgsqlCommand(
                       "INSERT INTO key_values (key, value) VALUES (@key, @value) ON CONFLICT (key) DO UPDATE SET value = key_values.value + EXCLUDED.value",
                       connection))
            {
                command.Parameters.Add(new NpgsqlParameter<string>("key", key));
                command.Parameters.Add(new NpgsqlParameter<long>("value", value));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The version of the schema: 0 for a database without it.
        /// </summary>
        private static long GetDatabaseVersion(NpgsqlConnection connection)
        {
            using (var command = new NpgsqlCommand("SELECT to_regclass('key_values') IS NOT NULL", connection))
            {
                if (!(bool)command.ExecuteScalar())
                    return 0;
            }

            return GetValue(connection, DatabaseVersionKey);
        }

        /// <summary>
        /// The value of the key, 0 when it has none.
        /// </summary>
        private static long GetValue(string key)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            {
                return GetValue(connection, key);
            }
        }

        private static long GetValue(NpgsqlConnection connection, string key)
        {
            using (var command = new NpgsqlCommand("SELECT value FROM key_values WHERE key = @key", connection))
            {
                command.Parameters.Add(new NpgsqlParameter<string>("key", key));
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        private static void SetValue(string key, long value)
        {
            using (var connection = ConnectionProvider.OpenConnection())
            {
                SetValue(connection, key, value);
            }
        }

        private static void SetValue(NpgsqlConnection connection, string key, long value)
        {
            using (var command = new NpgsqlCommand(
                       "INSERT INTO key_values (key, value) VALUES (@key, @value) ON CONFLICT (key) DO UPDATE SET value = EXCLUDED.value",
                       connection))
            {
                command.Parameters.Add(new NpgsqlParameter<string>("key", key));
                command.Parameters.Add(new NpgsqlParameter<long>("value", value));
                command.ExecuteNonQuery();
            }
        }
    }
}
