using ZenreVex.Config;
using ZenreVex.Import;

namespace ZenreVex.Database
{
    /// <summary>
    /// The dialog that picks a database on a server; the application registers its
    /// implementation.
    /// </summary>
    public interface IDatabaseDialogService
    {
        /// <summary>
        /// Offers the databases of the types on the server, the given one selected. Null when the
        /// user cancels.
        /// </summary>
        /// <param name="canCreateDatabase">The user may name a database that does not exist yet.</param>
        /// <param name="loadAllMetadata">Reads each database's details, not only its name, for the list.</param>
        /// <param name="filter">What the database is picked for; null for no particular use.</param>
        DatabaseDialogResult ShowDialog(ServerConnection serverConnection, DatabaseTypes databaseTypes, string databaseName,
            bool canCreateDatabase = true, bool loadAllMetadata = true, DatabaseFilterImport filter = null);
    }
}
