/*
 * Groups report hands by their BbAmountInDollarsOrChips value, which GetGroup returns boxed as the
 * group key.
 */
using ZenreVex.DataModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  public class BbAmountReportPolicy : IReportGroupPolicy
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object GetGroup(ReportHandData reportHandData)
    {
      return reportHandData.BbAmountInDollarsOrChips;
    }
  }
}
