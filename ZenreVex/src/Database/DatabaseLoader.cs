using System.Threading.Tasks;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Config;

namespace ZenreVex.Database
{
    /// <summary>
    /// Readies the database server and the program's database at start-up. The work runs on pool
    /// threads; the status is reported on the caller's thread.
    /// </summary>
    public static class DatabaseLoader
    {
        /// <summary>
        /// Starts the bundled server when it is in use and not running yet; a custom server is left
        /// as it is. pg_ctl's answer is logged to SmartInspect's own Main session, not through
        /// LogSessions, whose start needs WPF.
        /// </summary>
        public static async Task LoadAsync(ILoadStatusObserver observer)
        {
            if (ConfigDbServer.I.IsUsingCustomServer)
                return;

            string dataDirectory = ConfigDbServer.I.DataDirectory;
            if (!await Task.Run(() => PgBundledServerHelper.IsServerActive(dataDirectory, SiAuto.Main)))
            {
                observer.OnStatusChanged("Starting database server...");
                int port = ConfigDbServer.I.BundledServerConnection.Port;
                await Task.Run(() => PgBundledServerHelper.StartServer(dataDirectory, port));
            }
        }

        public static async Task CreateDatabaseIfNotExists(string databaseName, ServerConnection serverConnection, ILoadStatusObserver observer)
        {
            if (!await Task.Run(() => PgDatabaseHelper.DatabaseExists(databaseName, serverConnection)))
            {
                observer.OnStatusChanged("Creating database...");
                await Task.Run(() => PgDatabaseHelper.CreateDatabase(serverConnection, databaseName));
            }
        }
    }
}
