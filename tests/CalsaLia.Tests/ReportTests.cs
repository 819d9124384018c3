using System.ComponentModel;
using System.Linq;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Poker;
using Xunit;

namespace CalsaLia.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// With BBAmount at 20, every 20 chips won is one big blind.
        /// </summary>
        private static ReportHandData TourneyHand(Positions position, int tableSize, int amountWon)
        {
            return new ReportHandData { IsTourney = true, Position = position, TableSize = tableSize, AmountWon = amountWon, BBAmount = 20 };
        }

        [Fact]
        public void PositionsReportGroupsHandsIntoRowsWithTheirSumsAndSortsThem()
        {
            var hands = new[]
            {
                TourneyHand(Positions.MP1, 6, 40),   // six-handed MP1 is UTG
                TourneyHand(Positions.MP1, 9, 20),   // elsewhere MP
                TourneyHand(Positions.UTG2, 9, -20), // early positions are UTG
                TourneyHand(Positions.BTN, 6, 100),
                TourneyHand(Positions.BTN, 6, -40),
            };
            var policy = new PositionsReportPolicy();
            var rows = hands.GroupBy(x => policy.GetGroup(x)).Select(g => new WinningsReportRow
            {
                Title = g.Key,
                ReportHandDatas = g.ToList(),
                WinningsData = g.Aggregate(new WinningsData(true), (w, h) => w.Add(h))
            }).ToList();

            var button = rows.Single(x => (Positions)x.Title == Positions.BTN).WinningsData;
            // Button: 100 - 40 = 60 chips, which is 3 bb over 2 hands, and 3 / 2 * 100 = 150 bb
            // per 100 hands.
            Assert.Equal((2, 3d, 150d), (button.HandsCount, button.AmountWonInBB, button.WinRate));
            // UTG holds the six-handed MP1 and the UTG2 hand: 40 - 20 = 20 chips, which is 1 bb.
            Assert.Equal(1d, rows.Single(x => (Positions)x.Title == Positions.UTG).WinningsData.AmountWonInBB);

            // Descending runs from UTG to the button, so the order follows the seat: the button
            // won the most and still comes last.
            var sorter = new PositionsReportSorter { SortDirection = ListSortDirection.Descending };
            rows.Sort(sorter.Compare);
            Assert.Equal(new object[] { Positions.UTG, Positions.MP, Positions.BTN }, rows.Select(x => x.Title));
            sorter.SortDirection = ListSortDirection.Ascending;
            rows.Sort(sorter.Compare);
            Assert.Equal(new object[] { Positions.BTN, Positions.MP, Positions.UTG }, rows.Select(x => x.Title));
        }

        [Fact]
        public void MergingStatDataWithoutCasesKeepsTheProfitAverageOfLaterMerges()
        {
            // StatData without cases must not weigh on the average, so after the merges the values
            // are exactly those of the one with cases.
            var merged = new StatData().AddData(new StatData());
            merged.AddData(new StatData { Cases = 2, ActionProfitAverage = 3, ActionProfitDispersion = 1 });
            Assert.Equal((3f, 1f), (merged.ActionProfitAverage, merged.ActionProfitDispersion));
        }
    }
}
