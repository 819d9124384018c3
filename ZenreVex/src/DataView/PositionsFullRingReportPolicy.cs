/*
 * Groups report hands by each hand's Position value, which GetGroup returns boxed as the group
 * key.
 */
using ZenreVex.DataModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  public class PositionsFullRingReportPolicy : IReportGroupPolicy
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object GetGroup(ReportHandData reportHandData)
    {
      return reportHandData.Position;
    }
  }
}
