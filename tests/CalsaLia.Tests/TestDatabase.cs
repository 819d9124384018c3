using System;
using System.IO;
using System.Threading;
using Common;
using Npgsql;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.Import;
using ZenreVex.Model;

namespace CalsaLia.Tests
{
    /// <summary>
    /// A database of its own for a test on the PostgreSQL server that .ci/run starts on this
    /// machine; the program's settings point at it while the test runs.
    /// </summary>
    internal sealed class TestDatabase : IDisposable
    {
        public static readonly ServerConnection Server = new ServerConnection { Server = "127.0.0.1", Port = 5432, User = "calsalia", Password = "calsalia" };

        public TestDatabase(bool prepare = true)
        {
            Name = "calsalia_test_" + Guid.NewGuid().ToString("N");
            var config = ConfigDbServer.I;
            config.IsUsingCustomServer = true;
            (config.Server, config.Port, config.User, config.Password, config.DatabaseName) = (Server.Server, Server.Port, Server.User, Server.Password, Name);
            ConnectionProvider.IConnectionProvider = config;
            Workflow.RegisterInstance(new PlayersBaseStatsRepository());
            if (prepare)
            {
                PgDatabaseHelper.CreateDatabase(Server, Name);
                DatabaseService.UpdateDatabase();
            }
        }

        public string Name { get; }

        /// <summary>
        /// Registers what building statistics reads besides the base stats the import fills:
        /// tournament infos, the filters saved in the program's folder and filter groups.
        /// </summary>
        public static void RegisterStatsBuildServices()
        {
            Workflow.RegisterInstance(new TournamentInfoRepository());
            Workflow.RegisterInstance(new PreparedFiltersRepository());
            Workflow.RegisterInstance(new FilterCheckProxyProvider());
            Workflow.RegisterInstance(new Repository<Filter>(new SaveLoadObjectProto(), PathsProvider.GetAbsoluteDir<Filter>(), PathsProvider.GetExtension<Filter>(), PathsProvider.BinDirectory).Load());
            Workflow.RegisterInstance(new Repository<FilterGroup>(new SaveLoadObjectProto(), "", ".fgr", ""));
        }

        /// <summary>
        /// Imports the named hand histories of Data/ and builds their statistics with the build's
        /// workers, in parallel as ImportHelper.BuildStats runs them, into one cache in place of the
        /// program's per-thread caches and their saving manager, which log through WPF; the hands'
        /// provider and the statistics cache it used.
        /// </summary>
        public static (UnbuiltHandsProvider, PsdCache) ImportAndBuild(params string[] files)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calsalia-hands-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                foreach (var name in files)
                    File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", name), Path.Combine(dir, name));
                ImportHelper.ImportLightFromFiles(HandsFromFilesProvider.GetHhFiles(dir), CancellationToken.None, new LightImportObserver(), DateTime.MinValue);
            }
            finally
            {
                Directory.Delete(dir, true);
            }

            var unbuilt = new UnbuiltHandsProvider();
            Workflow.RegisterInstance<IUnbuiltHandsProvider>(unbuilt);
            RegisterStatsBuildServices();
            var cache = new PsdCache();
            Workflow.RegisterInstance(cache);
            using (var helpers = new ThreadLocal<BuildStatsHelper>(() => new BuildStatsHelper(cache), true))
            {
                ImportHelper.RunBuildStatsWorkers(unbuilt.GetUnbuiltHands(), helpers, CancellationToken.None, new BuildStatsWorkerObserver());
                cache.FlushAllItems();
                ImportHelper.SaveBuildProgress(helpers);
            }
            return (unbuilt, cache);
        }

        public long Count(string sql)
        {
            using var connection = ConnectionProvider.OpenConnection();
            return Convert.ToInt64(new NpgsqlCommand(sql, connection).ExecuteScalar());
        }

        public void Dispose()
        {
            if (PgDatabaseHelper.DatabaseExists(Name, Server))
                PgDatabaseHelper.DropDatabase(Server, Name);
        }
    }
}
