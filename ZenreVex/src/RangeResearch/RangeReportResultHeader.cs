namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The counts of a built range report: players looked at, players found by their base stats
    /// and players whose statistics passed the rest of the report and were loaded.
    /// </summary>
    public class RangeReportResultHeader
    {
        public readonly int ReportId;
        public readonly int PlayersFound;
        public readonly int PlayersProcessed;
        public readonly int PlayersLoaded;

        public RangeReportResultHeader(int reportId, int playersFound, int playersProcessed, int playersLoaded)
        {
            ReportId = reportId;
            PlayersFound = playersFound;
            PlayersProcessed = playersProcessed;
            PlayersLoaded = playersLoaded;
        }

        public RangeReportResultHeader(RangeReport report, int playersFound, int playersProcessed, int playersLoaded)
            : this(report.Id, playersFound, playersProcessed, playersLoaded)
        {
        }
    }
}
