/*
 * Groups report hands by their FishCount value, which GetGroup returns boxed as the grouping key.
 */
using ZenreVex.DataModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  public class FishCountReportPolicy : IReportGroupPolicy
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object GetGroup(ReportHandData reportHandData)
    {
      return reportHandData.FishCount;
    }
  }
}
