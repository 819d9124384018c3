using ZenreVex.Config;

namespace ZenreVex.Database
{
    /// <summary>
    /// What the dialog chose: the server connection and the database name.
    /// </summary>
    public class DatabaseDialogResult
    {
        public ServerConnection ServerConnection;
        public string DatabaseName;
    }
}
