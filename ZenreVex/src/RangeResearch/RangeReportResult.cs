namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// A built range report: its counts and the data of the players it found.
    /// </summary>
    public class RangeReportResult
    {
        public RangeReportResultHeader Header;
        public RangeReportResultData Data;
    }
}
