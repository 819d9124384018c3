using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Range = ZenreVex.Common.Range;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using Xunit;

namespace CalsaLia.Tests
{
    public class ReportViewModelTests
    {
        private static ReportHandData Hand(DateTime date, int tableSize, int bbAmount, int amountWon, bool isTourney = true)
        {
            // Each hand starts at a full table of tableSize players.
            return new ReportHandData { Date = date, IsTourney = isTourney, TableSize = tableSize, InitialPlayersCount = tableSize, BBAmount = bbAmount, AmountWon = amountWon };
        }

        [Fact]
        public void ResultsReportGroupsTheHandsInTheDateRangeThatPassTheFilterIntoSortedRows()
        {
            var hands = new[]
            {
                Hand(new DateTime(2026, 3, 5), 6, 20, 40),
                Hand(new DateTime(2026, 3, 31, 22, 0, 0), 6, 20, -20), // the end day counts whole
                Hand(new DateTime(2026, 3, 12), 6, 40, 80),
                Hand(new DateTime(2026, 4, 2), 6, 20, 1000),           // after the range
                Hand(new DateTime(2026, 3, 15), 9, 20, 500),           // full ring, filtered out
                Hand(new DateTime(2026, 3, 6), 6, 20, 300, false),     // a cash hand
            };
            // The range ends at midnight of the 31st and still takes the 22:00 hand of that day.
            var dateRange = new ReportDateRange { IsSpecificDatesSelected = true, DateStarts = new DateTime(2026, 3, 1), DateEnds = new DateTime(2026, 3, 31) };
            var filter = new ReportFilter();
            filter.ReportHandDataFilter.TableSize = new Range(6, 6);

            var rows = WinningsReportViewModel.GetRows(hands, true, new ResultsReportPolicy(),
                new ResultsReportSorter { SortDirection = ListSortDirection.Descending }, dateRange, filter, CancellationToken.None);

            // Rows follow the big blind. The 40 row is 80 chips = 2 bb from one hand. The 20 row
            // is 40 - 20 = 20 chips = 1 bb from two hands.
            Assert.Equal(new[] { 40, 20 }, rows.Select(x => ((ReportGameType)x.Title).BBAmount));
            Assert.Equal((1, 2d), (rows[0].WinningsData.HandsCount, rows[0].WinningsData.AmountWonInBB));
            Assert.Equal((2, 1d, 20d), (rows[1].WinningsData.HandsCount, rows[1].WinningsData.AmountWonInBB, rows[1].WinningsData.AmountWon));
            Assert.Equal(2, rows[1].ReportHandDatas.Count);
        }
    }
}
