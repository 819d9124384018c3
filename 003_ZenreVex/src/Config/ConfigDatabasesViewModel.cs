using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Common;
using Npgsql;

namespace ZenreVex.Config
{
    /// <summary>
    /// The databases on the program's server, read again on each Load.
    /// </summary>
    public class ConfigDatabasesViewModel : ObservableObject
    {
        private ObservableCollection<string> _databases = new ObservableCollection<string>();

        public ObservableCollection<string> Databases { get => _databases; set { _databases = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Reads the names of the server's databases, template databases left out.
        /// </summary>
        public async Task Load()
        {
            var databases = new ObservableCollection<string>();
            using (var connection = new NpgsqlConnection(ConfigDbServer.I.ServerConnection.GetConnectionString("postgres")))
            {
                await connection.OpenAsync();
                using (var command = new NpgsqlCommand("SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname", connection))
                using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                        databases.Add(reader.GetString(0));
                }
            }
            Databases = databases;
        }
    }
}
