/*
 * Groups report hand data by the room of each hand.
 */
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public class RoomsReportPolicy : IReportGroupPolicy
    {
        public object GetGroup(ReportHandData reportHandData)
        {
            return reportHandData.Room;
        }
    }
}
