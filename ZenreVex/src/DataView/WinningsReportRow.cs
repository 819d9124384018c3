using System.Collections.Generic;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    /// <summary>
    /// One report row: its first-column value, its totals and the hands behind them.
    /// </summary>
    public class WinningsReportRow
    {
        public object Title { get; set; }
        /// <summary>
        /// The title as shown, through the report's title converter where it has one.
        /// </summary>
        public string TitleText { get; set; }
        public WinningsData WinningsData { get; set; }
        public List<ReportHandData> ReportHandDatas { get; set; }
    }
}
