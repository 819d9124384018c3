using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Common;
using ZenreVex.Database;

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
            var databases = new ObservableCollection<string>(await Task.Run(() => PgDatabaseHelper.GetDatabaseNames(ConfigDbServer.I.ServerConnection)));
            Databases = databases;
        }
    }
}
