using System.Windows;
using ZenreVex.Config;
using ZenreVex.Import;

namespace ZenreVex.Database
{
    /// <summary>
    /// Picks a database on a server in a DatabaseDialogWindow.
    /// </summary>
    public class DatabaseDialogService : IDatabaseDialogService
    {
        public DatabaseDialogResult ShowDialog(ServerConnection serverConnection, DatabaseTypes databaseTypes, string databaseName,
            bool canCreateDatabase = true, bool loadAllMetadata = true, DatabaseFilterImport filter = null)
        {
            // Owner is the main window when one exists, so the dialog sits over it.
            var window = new DatabaseDialogWindow(serverConnection, databaseName, canCreateDatabase) { Owner = Application.Current?.MainWindow };
            // Anything but an explicit true, such as cancel or close, returns null.
            if (window.ShowDialog() != true)
                return null;

            return new DatabaseDialogResult { ServerConnection = window.ServerConnection, DatabaseName = window.DatabaseName };
        }
    }
}
