using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ZenreVex.DataView;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    /// <summary>
    /// Reports window settings: the list shown, the player last chosen, and each report's date
    /// range and filter, kept apart for cash and tournament reports. Stored as one file through
    /// protobuf.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ConfigReports : global::Common.SingleFileObject<ConfigReports>
    {
        private static ConfigReports config;

        public static ConfigReports I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return config ?? (config = new ConfigReports().Load());
            }
        }

        [ProtoMember(1)]
        public bool IsCashReportsSelected = true;

        [ProtoMember(2)]
        public NicknameRoom? LastSelectedPlayer;

        /// <summary>
        /// Zero when a player, not an alias, was chosen last.
        /// </summary>
        [ProtoMember(3)]
        public int LastSelectedAliasId;

        [ProtoMember(4)]
        public Dictionary<string, ReportDateRange> DateRanges = new Dictionary<string, ReportDateRange>();

        [ProtoMember(5)]
        public Dictionary<string, ReportFilter> ReportFilters = new Dictionary<string, ReportFilter>();

        public void SetDateRange(ReportTypes type, ReportDateRange dateRange, bool isTourney)
        {
            DateRanges[Key(type, isTourney)] = dateRange;
        }

        /// <summary>
        /// A report with no saved range shows all time, ending now as the ranges the dialog applies do.
        /// </summary>
        public ReportDateRange GetDateRange(ReportTypes type, bool isTourney)
        {
            return DateRanges.TryGetValue(Key(type, isTourney), out var dateRange) ? dateRange : new ReportDateRange { AllTime = true, DateEnds = DateTime.Now };
        }

        public void SetReportFilter(ReportTypes type, bool isTourney, ReportFilter reportFilter)
        {
            ReportFilters[Key(type, isTourney)] = reportFilter;
        }

        public ReportFilter GetReportFilter(ReportTypes type, bool isTourney)
        {
            return ReportFilters.TryGetValue(Key(type, isTourney), out var reportFilter) ? reportFilter : new ReportFilter();
        }

        private static string Key(ReportTypes type, bool isTourney) => (isTourney ? "Tourney." : "Cash.") + type;
    }
}
