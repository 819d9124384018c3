/*
 * Orders winnings report rows numerically by their Title, converted to an int, in the direction
 * held by SortDirection.
 */
using Common;
using ZenreVex.Common;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  public class FishCountReportSorter : ICustomSorter, IComparer
  {
    private ListSortDirection _listSortDirection;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(object x, object y)
    {
      int num1 = x.Cast<WinningsReportRow>().Title.Cast<int>();
      int num2 = y.Cast<WinningsReportRow>().Title.Cast<int>();
      // Descending order comes from swapping the operands, so titles 3 and 5 compare as -1 when
      // ascending and 1 when descending.
      return SortDirection == ListSortDirection.Ascending ? num1.CompareTo(num2) : num2.CompareTo(num1);
    }

    public ListSortDirection SortDirection
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _listSortDirection;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        _listSortDirection = value;
      }
    }
  }
}
