namespace ZenreVex
{
    /// <summary>
    /// Work to do once, on the first start of the program after it was updated to Version.
    /// </summary>
    public interface IUpdateStartupHandler
    {
        string Version { get; }

        void OnUpdatedFirstRun();
    }
}
