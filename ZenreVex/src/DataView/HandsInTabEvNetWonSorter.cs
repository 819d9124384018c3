/*
 * Orders HandInTabsData rows by EvNetWon, the result adjusted for all-in equity, with
 * SortDirection choosing the direction. Both arguments must be HandInTabsData, or the casts throw.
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
    public class HandsInTabEvNetWonSorter : ICustomSorter, IComparer
    {
        private ListSortDirection _sortDirection;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(object x, object y)
        {
            HandInTabsData first = (HandInTabsData)x;
            HandInTabsData second = (HandInTabsData)y;

            // Example: with Descending, a row of 30 against a row of 50 gives a negative value,
            // and the other direction gives a positive one. Equal values give 0.
            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return first.EvNetWon.CompareTo(second.EvNetWon);
            }
            else
            {
                return second.EvNetWon.CompareTo(first.EvNetWon);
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
