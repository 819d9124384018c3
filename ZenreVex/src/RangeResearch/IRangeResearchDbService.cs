namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// Keeps the results of range reports in the database: a header with the counts and the
    /// players the report found.
    /// </summary>
    public interface IRangeResearchDbService
    {
        /// <summary>
        /// Null when the report has no saved result.
        /// </summary>
        RangeReportResultHeader GetReportHeader(int reportId);

        /// <summary>
        /// The statistics of the report's players in the game type, read as they are now; null
        /// when the report has no saved result.
        /// </summary>
        RangeReportResultData GetReportData(int reportId, int gameTypeId, IReportLoadingObserver observer);

        /// <summary>
        /// Saves the result in place of the report's earlier one.
        /// </summary>
        void SaveReport(RangeReportResult result);

        void DeleteReport(int reportId);
    }
}
