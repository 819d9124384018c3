using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A report whose rows group the player's hands by its policy (game type, position, room, big
    /// blind, fish count), each with the winnings of its hands, in the order of its sorter if it has one.
    /// </summary>
    public class WinningsReportViewModel : ReportViewModel
    {
        private List<WinningsReportRow> _rows = new List<WinningsReportRow>();

        public IReportGroupPolicy GroupPolicy { get; }

        /// <summary>
        /// The report's hands that were big pots won or lost, by the tournament or cash policy.
        /// </summary>
        public List<ReportHandData> BigPots { get; private set; } = new List<ReportHandData>();

        public ICustomSorter Sorter { get; }

        public List<WinningsReportRow> Rows
        {
            get { return _rows; }
            private set
            {
                _rows = value;
                RaisePropertyChanged(nameof(Rows));
            }
        }

        /// <summary>
        /// Turns the row titles into their text where the group is no text of its own (stack size ranges).
        /// </summary>
        public IReportRowTitleConverter TitleConverter { get; }

        public WinningsReportViewModel(ReportTypes type, bool isTourney, IReportGroupPolicy groupPolicy, ICustomSorter sorter, IReportRowTitleConverter titleConverter = null)
            : base(type, isTourney)
        {
            GroupPolicy = groupPolicy;
            Sorter = sorter;
            TitleConverter = titleConverter;
        }

        /// <summary>
        /// The report of a type that groups hands by a policy, with its sorter where it has one;
        /// null for the types that do not (multi-table, graphs and tournament lists).
        /// </summary>
        public static WinningsReportViewModel Create(ReportTypes type, bool isTourney)
        {
            switch (type)
            {
                case ReportTypes.Results:
                    return new WinningsReportViewModel(type, isTourney, new ResultsReportPolicy(), new ResultsReportSorter());
                case ReportTypes.Positions:
                    return new WinningsReportViewModel(type, isTourney, new PositionsReportPolicy(), new PositionsReportSorter());
                case ReportTypes.PositionsFullRing:
                    return new WinningsReportViewModel(type, isTourney, new PositionsFullRingReportPolicy(), new PositionsReportSorter());
                case ReportTypes.Rooms:
                    return new WinningsReportViewModel(type, isTourney, new RoomsReportPolicy(), null);
                case ReportTypes.BbAmount:
                    return new WinningsReportViewModel(type, isTourney, new BbAmountReportPolicy(), null);
                case ReportTypes.FishCount:
                    return new WinningsReportViewModel(type, isTourney, new FishCountReportPolicy(), new FishCountReportSorter());
                case ReportTypes.StackSizes:
                    return new WinningsReportViewModel(type, isTourney, new StacksizeReportPolicy(), new StacksizeReportSorter(), new StacksizeReportRowTitleConverter());
            }
            return null;
        }

        /// <summary>
        /// Recalculates the rows from Psd in the background with the saved date range and filter; a
        /// cancelled run leaves the rows as they were.
        /// </summary>
        public override void Update()
        {
            if (Psd == null) return;

            var cts = new CancellationTokenSource();
            CancellationTokenSource = cts;
            IsUpdating = true;
            var hands = Psd.ReportHandDatas.ToList();
            var dateRange = ConfigReports.I.GetDateRange(Type, IsTourney);
            var filter = ConfigReports.I.GetReportFilter(Type, IsTourney);

            Task.Run(() =>
            {
                var rows = GetRows(hands, IsTourney, GroupPolicy, Sorter, dateRange, filter, cts.Token);
                if (cts.IsCancellationRequested) return;
                foreach (var row in rows)
                    row.TitleText = TitleConverter != null && TitleConverter.CanConvert(row.Title) ? TitleConverter.Convert(row.Title) : row.Title?.ToString();
                IBigPotPolicy bigPotPolicy = IsTourney ? new BigPotPolicyTournaments() : new BitPotPolicyByPotSize();
                BigPots = rows.SelectMany(x => x.ReportHandDatas).Where(x => bigPotPolicy.IsBigWin(x) || bigPotPolicy.IsBigLoss(x)).ToList();
                RaisePropertyChanged(nameof(BigPots));
                Rows = rows;
                IsUpdating = false;
                IsUpdated = true;
            });
        }

        /// <summary>
        /// Groups the hands of the given kind (cash or tournament) that fall in the date range and
        /// pass the filter into rows, one per group, each holding its hands and their winnings;
        /// null when cancelled.
        /// </summary>
        public static List<WinningsReportRow> GetRows(IEnumerable<ReportHandData> hands, bool isTourney, IReportGroupPolicy groupPolicy,
            ICustomSorter sorter, ReportDateRange dateRange, ReportFilter filter, CancellationToken token)
        {
            var rows = new Dictionary<object, WinningsReportRow>();
            foreach (var hand in hands)
            {
                if (token.IsCancellationRequested) return null;
                if (hand.IsTourney != isTourney || !dateRange.Hits(hand.Date) || !filter.ReportHandDataFilter.Hits(hand)) continue;

                var group = groupPolicy.GetGroup(hand);
                if (!rows.TryGetValue(group, out var row))
                {
                    row = new WinningsReportRow { Title = group, WinningsData = new WinningsData(isTourney), ReportHandDatas = new List<ReportHandData>() };
                    rows.Add(group, row);
                }
                row.WinningsData.Add(hand);
                row.ReportHandDatas.Add(hand);
            }

            var result = rows.Values.ToList();
            if (sorter != null) result.Sort(sorter.Compare);
            return result;
        }
    }
}
