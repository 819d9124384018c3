/*
 * Orders results report rows by the ReportGameType in each row's title, so rows are sorted by game
 * type in the chosen direction.
 */
using System.Collections;
using System.ComponentModel;
using ZenreVex.Common;
using Common;

namespace ZenreVex.DataView
{
    public class ResultsReportSorter : ICustomSorter, IComparer
    {
        public ListSortDirection SortDirection { get; set; }

        public int Compare(object x, object y)
        {
            var g1 = ((WinningsReportRow)x).Title.Cast<ReportGameType>();
            var g2 = ((WinningsReportRow)y).Title.Cast<ReportGameType>();

            // k flips every result for descending order. For example, big blinds 2 and 1 return k:
            // 1 when ascending (2 sorts after 1), −1 when descending.
            var k = SortDirection == ListSortDirection.Ascending ? 1 : -1;

            if (g1.BBAmount != g2.BBAmount) return g1.BBAmount > g2.BBAmount ? k : -k;
            if (g1.TableSize != g2.TableSize) return g1.TableSize > g2.TableSize ? k : -k;
            // For each flag, the row where it is true sorts after the other in ascending order;
            // rows equal on all keys compare as 0.
            if (g1.IsNoLimit != g2.IsNoLimit) return g1.IsNoLimit ? k : -k;
            if (g1.IsPotLimit != g2.IsPotLimit) return g1.IsPotLimit ? k : -k;
            if (g1.IsLimit != g2.IsLimit) return g1.IsLimit ? k : -k;
            if (g1.IsZoom != g2.IsZoom) return g1.IsZoom ? k : -k;
            if (g1.IsCap != g2.IsCap) return g1.IsCap ? k : -k;

            return 0;
        }
    }
}
