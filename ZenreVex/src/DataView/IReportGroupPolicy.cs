using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Gives the group, the row title of a report, that a hand falls into.
    /// </summary>
    public interface IReportGroupPolicy
    {
        object GetGroup(ReportHandData reportHandData);
    }
}
