namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// Told of each player whose statistics are read while a saved report is loaded.
    /// </summary>
    public interface IReportLoadingObserver
    {
        void OnPlayerDataLoaded();
    }
}
