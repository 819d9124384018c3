namespace ZenreVex.Import
{
    /// <summary>
    /// Tells the database dialog that it picks a database to import hands from.
    /// </summary>
    public class DatabaseFilterImport
    {
    }
}
