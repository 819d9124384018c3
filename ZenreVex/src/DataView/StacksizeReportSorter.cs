/*
 * Sorts stack-size report rows by the left bound of each row's Range title, in the direction set
 * by SortDirection.
 */
using ZenreVex.Common;
using Common;
using System.Collections;
using System.ComponentModel;

namespace ZenreVex.DataView
{
    public class StacksizeReportSorter : ICustomSorter, IComparer
    {
        public ListSortDirection SortDirection { get; set; }

        public int Compare(object x, object y)
        {
            var r1 = ((WinningsReportRow)x).Title.Cast<Range>();
            var r2 = ((WinningsReportRow)y).Title.Cast<Range>();

            // Descending order swaps the operands. Right bounds are ignored, so ranges with equal
            // Left compare as 0.
            return SortDirection == ListSortDirection.Ascending ? r1.Left.CompareTo(r2.Left) : r2.Left.CompareTo(r1.Left);
        }
    }
}
