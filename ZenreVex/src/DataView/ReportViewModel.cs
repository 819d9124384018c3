/*
 * Base for report view models that keeps each report's date range and filter in ConfigReports,
 * keyed by report type and tourney flag, and recalculates through the abstract Update when either
 * changes. The constructor loads both saved settings into the two dialogs and wires the date
 * dialog's DateRangeChanged event to OnDateChanged; the filter dialog receives this object, which
 * implements IReportFilterChangedObserver through OnReportFilterChanged. Both handlers run the
 * same sequence: store and save the new setting, cancel the token source if the report has not
 * finished a calculation, clear IsUpdated, then call Update. IsUpdating and IsUpdated raise
 * property change notifications so bound views follow them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Common;
using ZenreVex.Config;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    public abstract class ReportViewModel : ObservableObject, IReportFilterChangedObserver
    {
        private bool isUpdating;
        private bool isUpdated;

        /// <summary>
        /// Gives the report its dialogs, loaded with the date range and filter saved for its type.
        /// </summary>
        protected ReportViewModel(ReportTypes type, bool isTourney)
        {
            Type = type;
            IsTourney = isTourney;
            Name = type.GetName();
            // The saved range is recorded as the last applied one and then passed to SetModel, so
            // the dialog opens on the stored values.
            DateRangeDialog = new ReportDateRangeViewModel { LastAppliedDateRange = ConfigReports.I.GetDateRange(type, isTourney) };
            DateRangeDialog.SetModel(DateRangeDialog.LastAppliedDateRange);
            // Attached after SetModel, so nothing raised while the saved range is being loaded can
            // reach OnDateChanged and trigger a save or an update.
            DateRangeDialog.DateRangeChanged += OnDateChanged;
            FilterDialog = new ReportFilterDialogViewModel(this, ConfigReports.I.GetReportFilter(type, isTourney));
        }

        public abstract void Update();

        public ReportTypes Type { get; set; }

        public ReportDateRangeViewModel DateRangeDialog { get; set; }

        /// <summary>
        /// User canceled reports updating
        /// </summary>
        public bool IsUpdatingCanceled { get; set; }

        /// <summary>
        /// A public field that stays null until something assigns it; CancelUpdating uses a
        /// null-conditional call, so cancelling without a source does nothing.
        /// </summary>
        public System.Threading.CancellationTokenSource CancellationTokenSource;

        public bool IsTourney { get; set; }

        public PlayersStatisticsData Psd { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Updating is calculating for now
        /// </summary>
        public bool IsUpdating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isUpdating;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isUpdating = value;
                RaisePropertyChanged(nameof(IsUpdating));
            }
        }

        /// <summary>
        /// Report was calculated at least once
        /// </summary>
        public bool IsUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isUpdated;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isUpdated = value;
                RaisePropertyChanged(nameof(IsUpdated));
            }
        }

        public ReportFilterDialogViewModel FilterDialog { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDateChanged(ReportDateRange rd)
        {
            ConfigReports.I.SetDateRange(Type, rd, IsTourney);
            ConfigReports.I.Save();

            // A false IsUpdated means no calculation has finished since the last change, so one
            // may still be running and its token is cancelled before another is started; when
            // IsUpdated is true the source is left untouched.
            if (!IsUpdated)
            {
                CancelUpdating();
            }
            // Cleared before Update so the report reads as stale, and any further change arriving
            // while it is still false cancels the run started here.
            IsUpdated = false;
            Update();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelUpdating()
        {
            CancellationTokenSource?.Cancel();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Returns the enum member name, not the localized Name shown in the report.
            return Type.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReportFilterChanged(ReportFilter reportFilter)
        {
            // Unlike SetDateRange, this call takes the tourney flag before the setting itself.
            ConfigReports.I.SetReportFilter(Type, IsTourney, reportFilter);
            ConfigReports.I.Save();

            if (!IsUpdated)
            {
                CancelUpdating();
            }
            IsUpdated = false;
            Update();
        }
    }
}
