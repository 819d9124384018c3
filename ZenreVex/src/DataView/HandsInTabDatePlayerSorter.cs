/*
 * Orders HandInTabsData rows by Hand.DatePlayed, with SortDirection choosing the direction. Both
 * arguments must be HandInTabsData, or the casts throw.
 */
using ZenreVex.Common;
using ZenreVex.DataView;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class HandsInTabDatePlayerSorter : ICustomSorter, IComparer
    {
        /// <summary>
        /// Stays Ascending, the first enum value, until it is set.
        /// </summary>
        private ListSortDirection _sortDirection;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(object x, object y)
        {
            HandInTabsData first = (HandInTabsData)x;
            HandInTabsData second = (HandInTabsData)y;

            // Descending compares x to y, and any other direction compares y to x, so switching
            // direction reverses the order. Equal dates give 0 either way.
            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return first.Hand.DatePlayed.CompareTo(second.Hand.DatePlayed);
            }
            else
            {
                return second.Hand.DatePlayed.CompareTo(first.Hand.DatePlayed);
            }
        }

        public ListSortDirection SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sortDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sortDirection = value; }
        }
    }
}
