/*
 * Groups report hands by game type, delegating entirely to ReportGameType.FromReportHandData for
 * the group key.
 */
using System.Data;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class ResultsReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ReportHandData reportHandData)
        {
            return ReportGameType.FromReportHandData(reportHandData);
        }
    }
}
