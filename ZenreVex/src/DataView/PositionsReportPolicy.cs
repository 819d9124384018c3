/*
 * Collapses a hand's seat position into a coarser report group, folding early seats into UTG and
 * middle seats into MP, with MP1 depending on table size.
 */
using System.Data;
using ZenreVex.DataModel;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class PositionsReportPolicy : IReportGroupPolicy
    {
        private const int EarlyPositionsMask = 896;
        private const int MiddlePositionsMask = 112;

        public object GetGroup(ReportHandData reportHandData)
        {
            if (reportHandData.Position == Positions.MP1)
            {
                if (reportHandData.TableSize == 6)
                    return Positions.UTG;

                return Positions.MP;
            }

            if (reportHandData.Position == Positions.MP2)
                return Positions.MP;

            // Positions is tested as a flag value: any bit shared with a mask picks that group,
            // after MP1 and MP2 were settled above.
            if (((int)reportHandData.Position & EarlyPositionsMask) > 0)
                return Positions.UTG;
            
            if(((int)reportHandData.Position & MiddlePositionsMask) > 0)
                return Positions.MP;

            return reportHandData.Position;
        }
    }
}
