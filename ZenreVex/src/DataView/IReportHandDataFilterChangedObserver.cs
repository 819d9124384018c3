namespace ZenreVex.DataView
{
    /// <summary>
    /// Told when a report's hand-data filter is edited.
    /// </summary>
    public interface IReportHandDataFilterChangedObserver
    {
        void OnReportHandDataFilterChanged(ReportHandDataFilter filter);
    }
}
