/*
 * Turns a Range row title into a stack-size label in big blinds.
 */
using ZenreVex.Common;
using System;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
    public class StacksizeReportRowTitleConverter : IReportRowTitleConverter
    {
        public string Convert(object rowTitle)
        {
            Range range = (Range)rowTitle;
            // For Left 10 and Right 20 this gives "10-20 bb". An infinite Right gives "10+ bb".
            string items = string.Format("{0}{1} bb", range.Left, Double.IsPositiveInfinity(range.Right) ? "+" : "-" + range.Right);
            return items;
        }

        public bool CanConvert(object rowTitle)
        {
            return rowTitle is Range;
        }
    }
}
