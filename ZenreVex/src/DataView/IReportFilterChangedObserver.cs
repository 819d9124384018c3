namespace ZenreVex.DataView
{
    /// <summary>
    /// Told when the user applies a changed report filter.
    /// </summary>
    public interface IReportFilterChangedObserver
    {
        void OnReportFilterChanged(ReportFilter reportFilter);
    }
}
