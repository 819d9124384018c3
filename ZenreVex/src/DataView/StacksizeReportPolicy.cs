using System.Linq;
using ZenreVex.DataModel;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
  /// <summary>
  /// Groups hands by the player's starting stack in big blinds, into the range it falls in; a
  /// stack on a bound goes to the range that starts there, e.g. 20 bb to "20-30 bb".
  /// </summary>
  public class StacksizeReportPolicy : IReportGroupPolicy
  {
    private static readonly Range[] Ranges =
    {
      new Range(0, 10), new Range(10, 20), new Range(20, 30), new Range(30, 50), new Range(50, 75),
      new Range(75, 100), new Range(100, 150), new Range(150, double.PositiveInfinity)
    };

    public object GetGroup(ReportHandData reportHandData)
    {
      var stackInBb = (double)reportHandData.InitialStackSize / reportHandData.BBAmount;
      return Ranges.FirstOrDefault(x => stackInBb < x.Right) ?? Ranges.Last();
    }
  }
}
