namespace ZenreVex.Database
{
    /// <summary>
    /// Gives the connection string of the database the program works with.
    /// </summary>
    public interface IConnectionProvider
    {
        string ConnectionString { get; }
    }
}
