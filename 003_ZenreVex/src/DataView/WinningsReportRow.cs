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
        public WinningsData WinningsData { get; set; }
        public List<ReportHandData> ReportHandDatas { get; set; }
    }
}
