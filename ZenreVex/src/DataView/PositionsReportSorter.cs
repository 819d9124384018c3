/*
 * Orders winnings report rows by the Positions value held in each row's Title, ascending or
 * descending according to SortDirection.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace ZenreVex.DataView
{
    public class PositionsReportSorter : ICustomSorter, IComparer
    {
        private ListSortDirection sortDirection;

        public ListSortDirection SortDirection
        {
            get { return sortDirection; }
            set { sortDirection = value; }
        }

        /// <summary>
        /// Expects both arguments to be WinningsReportRow instances whose Title converts to
        /// Positions. Equal positions give 0; otherwise the sign follows the enum's numeric order,
        /// reversed when descending.
        /// </summary>
        public int Compare(object x, object y)
        {
            Positions position = x.Cast<WinningsReportRow>().Title.Cast<Positions>();
            Positions rowPosition = y.Cast<WinningsReportRow>().Title.Cast<Positions>();

            if (position == rowPosition)
                return 0;

            if (SortDirection == ListSortDirection.Ascending)
            {
                return position > rowPosition ? 1 : -1;
            }
            else
            {
                return position > rowPosition ? -1 : 1;
            }
        }
    }
}
