using System.Collections.Generic;

namespace ZenreVex.Model.Helpers
{
    /// <summary>
    /// Orders cells in reading order: by row, then by column.
    /// </summary>
    public class StatsTableCellComparer : IComparer<StatsTableCell>
    {
        public int Compare(StatsTableCell x, StatsTableCell y)
        {
            int result = x.Row.CompareTo(y.Row);
            if (result != 0)
                return result;
            return x.Column.CompareTo(y.Column);
        }
    }
}
