/*
 * Integration tests of the hand database against a PostgreSQL server: creating and updating the
 * schema, importing hands from folders with duplicate counting, building and clearing player
 * statistics, merging statistics saved apart, importing from a watched folder, licence coverage,
 * and reading another tracker's database. Each test opens its own TestDatabase in a using block,
 * and tests that make temporary folders or side databases remove them in a finally block even when
 * an assertion fails. The code under test reaches its services through Workflow, so some tests
 * register instances before calling it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Npgsql;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Ignores every notification; CreateDatabaseIfNotExists needs an observer, but the test
        /// only checks what the database looks like afterwards.
        /// </summary>
        private class StatusObserver : ZenreVex.ILoadStatusObserver
        {
            public void OnStatusChanged(string status) { }
            public void OnConnectionLost() { }
            public void OnReconnected() { }
        }

        /// <summary>
        /// Copies the two sample hand histories, renamed with a "sub-" prefix, into a new temporary
        /// folder, along with a log file that is no hand history. The caller must delete the
        /// folder.
        /// </summary>
        private static string HandsFolder()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calsalia-hands-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var name in new[] { "pacific_cash.txt", "wpn_cash.txt" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", name), Path.Combine(dir, "sub-" + name));
            File.WriteAllText(Path.Combine(dir, "notes.log"), "not a hand history");
            return dir;
        }

        /// <summary>
        /// Lists the hand-history files of the folder and light-imports them, returning the count
        /// the import reports. A fresh observer is used when none is given, so a caller passes its
        /// own only to read DuplicatesCount afterwards.
        /// </summary>
        private static int Import(string dir, LightImportObserver observer = null) =>
            ImportHelper.ImportLightFromFiles(HandsFromFilesProvider.GetHhFiles(dir), CancellationToken.None, observer ?? new LightImportObserver(), DateTime.MinValue);

        [Fact]
        public void FreshDatabaseIsCreatedAndItsSchemaBroughtUpToDate()
        {
            // With prepare false the database is only named, so the steps below create and build
            // it and check each state in turn.
            using var db = new TestDatabase(prepare: false);

            DatabaseLoader.CreateDatabaseIfNotExists(db.Name, TestDatabase.Server, new StatusObserver()).Wait();
            Assert.True(PgDatabaseHelper.DatabaseExists(db.Name, TestDatabase.Server));
            Assert.False(DatabaseService.IsBuilt(TestDatabase.Server, db.Name));

            // Updating twice checks that a second update of a schema that is already current
            // leaves it built and empty.
            DatabaseService.UpdateDatabase();
            DatabaseService.UpdateDatabase();

            Assert.True(DatabaseService.IsBuilt(TestDatabase.Server, db.Name));
            Assert.True(DatabaseService.IsDatabaseEmpty());
            Assert.Equal(0, DatabaseService.GetBuiltHandsCount());
            // The server version must start with digits.
            Assert.Matches(@"^\d+", PgDatabaseHelper.GetVersion());
            PgDatabaseHelper.DropDatabase(TestDatabase.Server, db.Name);
            Assert.False(PgDatabaseHelper.DatabaseExists(db.Name, TestDatabase.Server));
        }

        [Fact]
        public void HandsOfEachRoomAreImportedOnceAndFoldersWithoutHandHistoriesGiveNothing()
        {
            using var db = new TestDatabase();
            var dir = HandsFolder();
            try
            {
                // Each sample file holds one hand, so 2 are imported; the log file adds none. The
                // second run over the same folder imports 0 and counts both hands as duplicates.
                Assert.Equal(2, Import(dir));
                var again = new LightImportObserver();
                Assert.Equal(0, Import(dir, again));
                Assert.Equal(2, again.DuplicatesCount);

                Assert.Equal(2, db.Count("SELECT count(*) FROM hands"));
                Assert.Equal(1, db.Count($"SELECT count(*) FROM hands WHERE room_id = {(int)Rooms.Pacific} AND game_number = 1234567890"));
                Assert.False(DatabaseService.IsDatabaseEmpty());
                // An empty subfolder gives no files at all.
                Assert.Empty(HandsFromFilesProvider.GetHhFiles(Directory.CreateDirectory(Path.Combine(dir, "empty")).FullName));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StatisticsAreBuiltFromTheImportedHandsAndCleared()
        {
            using var db = new TestDatabase();
            // ImportAndBuild returns the unbuilt-hands provider and the statistics cache the
            // checks below read.
            var (unbuilt, cache) = TestDatabase.ImportAndBuild("pacific_cash.txt", "wpn_cash.txt");

            // The two hands give 7 rows of player statistics, and Hero at Pacific has 1 hand in
            // the cache.
            Assert.Equal(7, db.Count("SELECT count(*) FROM player_statistics"));
            Assert.Equal(1, cache.GetPsd("Hero".ToNicknameRoom(Rooms.Pacific)).TotalHandsCount);
            Assert.False(unbuilt.HasUnbuiltHands());

            // Clearing removes the rows and the cached record, and it marks both hands as unbuilt
            // again.
            UnbuiltHandsProvider.ClearAllStatistics();

            Assert.Equal(0, db.Count("SELECT count(*) FROM player_statistics"));
            Assert.Null(cache.GetPsd("Hero".ToNicknameRoom(Rooms.Pacific)));
            Assert.Equal(2, unbuilt.GetUnbuiltHandsCount());
        }

        [Fact]
        public void StatisticsABuildSavedApartAreAddedToThePlayersRecord()
        {
            using var db = new TestDatabase();
            var player = "Bob".ToNicknameRoom(Rooms.Pacific);
            var start = new DateTime(2026, 3, 1, 20, 0, 0);
            var saved = new ZenreVex.DataModel.PlayersStatisticsData { Player = player, TotalHandsCount = 2 };
            saved.TournamentSummaries.Summaries.Add(7, new ZenreVex.DataModel.PlayerTournamentSummary { TournamentId = 7, DateStart = start, DateEnd = start.AddHours(1) });
            // The full record is saved first: 2 hands and tournament 7 with its start and end.
            new PsdCache().SavePsd(saved);
            // The part saved apart knows the tournament only from a rebuy, with no start date.
            var partial = new ZenreVex.DataModel.PlayersStatisticsData { Player = player, TotalHandsCount = 3, IsPartial = true };
            // A rebuy alone creates the tournament summary in the partial record.
            partial.TournamentSummaries.IncrementRebuys(7, 1);
            using (var copy = new SavePsdCachePartialCopyIn())
                copy.Write(partial);

            var cache = new PsdCache();
            // A new cache merges the two records: 2 + 3 = 5 hands, with the start date taken from
            // the full record because the partial record has none.
            Assert.Equal(5, cache.GetPsd(player).TotalHandsCount);
            Assert.Equal(start, cache.GetPsd(player).TournamentSummaries.GetSummary(7).DateStart);
            // The merged record is saved back, and a fresh cache still reads 5 rather than 8, so
            // the partial part is not added a second time.
            cache.SavePsd(cache.GetPsd(player));
            Assert.Equal(5, new PsdCache().GetPsd(player).TotalHandsCount);
        }

        [Fact]
        public void AHandWrittenIntoAWatchedFolderIsImportedBuiltAndAnnounced()
        {
            using var db = new TestDatabase();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calsalia-auto-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // These services are registered before the worker is created.
                Workflow.RegisterInstance<IUnbuiltHandsProvider>(new UnbuiltHandsProvider());
                Workflow.RegisterInstance(new ImportStateProvider());
                TestDatabase.RegisterStatsBuildServices();
                Workflow.RegisterInstance(new PsdCache());
                // The configured auto-import folders are replaced by the new temporary folder
                // alone.
                ZenreVex.Config.ConfigAutoImport.I.AutoImportFolders = new System.Collections.Generic.List<string> { dir };
                var announced = new System.Collections.Concurrent.ConcurrentBag<Hand>();
                // Each hand announced through the event is collected in a bag that is safe to add
                // to from another thread.
                Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(announced.Add);

                var worker = new AutoImportWorker();
                // The file is written only after the worker exists, so the worker must pick it up
                // as a new file.
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "wpn_cash.txt"), Path.Combine(dir, "table.txt"));

                // Polls every 100 ms for at most 100 rounds, about 10 seconds, and stops at the
                // first announcement.
                for (var i = 0; i < 100 && announced.IsEmpty; i++)
                    Thread.Sleep(100);
                Assert.Equal(396049478, Assert.Single(announced).GameNumber);
                Assert.Equal(1, db.Count("SELECT count(*) FROM hands WHERE is_built"));
                // Keeps the worker reachable up to this point, so garbage collection cannot
                // reclaim it while the test waits.
                GC.KeepAlive(worker);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithoutALicenceOnlyTheFreeStakesAreCovered()
        {
            // Without a licence the sample Pacific hand is covered. At a big blind of 0.5 the
            // no-limit hand is not covered, the same stake in limit is covered, and limit at a big
            // blind of 4 is not.
            var hand = Hand.FromHandHistory(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "pacific_cash.txt")));
            Assert.True(LicenseProvider.Hits(hand, null, null));
            hand.BBAmount = 0.5;
            Assert.False(LicenseProvider.Hits(hand, null, null));
            hand.IsLimit = true;
            Assert.True(LicenseProvider.Hits(hand, null, null));
            hand.BBAmount = 4;
            Assert.False(LicenseProvider.Hits(hand, null, null));

            // A subscription whose end date has passed does not cover the hand, even with a limit
            // of 1000 bb; the same subscription ending tomorrow does.
            var expired = new ClientServerCommon.SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(-1), LimCashMaxBb = 1000 };
            Assert.False(LicenseProvider.Hits(hand, null, expired));
            var active = new ClientServerCommon.SubscriptionInfo { IsActive = true, DateEnds = DateTime.Now.AddDays(1), LimCashMaxBb = 1000 };
            Assert.True(LicenseProvider.Hits(hand, null, active));
        }

        [Fact]
        public void HandsAreReadFromAnotherTrackersDatabase()
        {
            using var db = new TestDatabase();
            // The side database gets a unique name, so runs cannot collide.
            var side = "calsalia_side_" + Guid.NewGuid().ToString("N");
            PgDatabaseHelper.CreateDatabase(TestDatabase.Server, side);
            try
            {
                using (var connection = new NpgsqlConnection(TestDatabase.Server.GetConnectionString(side)))
                {
                    connection.Open();
                    // These four tables are enough for the helper to recognise the side database
                    // as PT4's, as the assertion below checks.
                    new NpgsqlCommand(@"CREATE TABLE cash_hand_histories (id_hand int, history text);
CREATE TABLE cash_hand_summary (id_hand int, date_played timestamp);
CREATE TABLE tourney_hand_histories (id_hand int, history text);
CREATE TABLE tourney_hand_summary (id_hand int, date_played timestamp);", connection).ExecuteNonQuery();
                    // Stores one cash hand, with its history and the date it was played.
                    var insert = new NpgsqlCommand("INSERT INTO cash_hand_histories VALUES (1, @hh); INSERT INTO cash_hand_summary VALUES (1, '2026-12-14 18:30:05')", connection);
                    insert.Parameters.AddWithValue("hh", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "wpn_cash.txt")));
                    insert.ExecuteNonQuery();
                }

                var service = SideTrackersHelper.GetSideTrackerService(TestDatabase.Server, side);
                // Every hand since DateTime.MinValue is read from the side database and
                // light-imported into the test database.
                var imported = ImportHelper.ImportLightFromHh(service.GetAllHands(DateTime.MinValue), CancellationToken.None, new LightImportObserver(), DateTime.MinValue);

                Assert.Equal("PT4", SideTrackersHelper.GetSideTracker(service));
                Assert.Equal(1, imported);
                Assert.Equal(1, db.Count($"SELECT count(*) FROM hands WHERE room_id = {(int)Rooms.WinningPokerNetwork}"));
                // The test's own database lacks those tables, so asking for a service on it
                // throws.
                Assert.Throws<InvalidOperationException>(() => SideTrackersHelper.GetSideTrackerService(TestDatabase.Server, db.Name));
            }
            finally
            {
                PgDatabaseHelper.DropDatabase(TestDatabase.Server, side);
            }
        }
    }
}
