/*
 * Wraps a report filter model for binding by composing three child view models: hand data filter,
 * tournament info filter and rebuys range. Each child gets this object as its observer. SetModel
 * rebuilds the children with the initialized flag raised, which mutes their change notifications.
 * Outside that window, any child change sends a freshly built model to the outer observer, and
 * GetModel copies the children's state back into a model.
 */
using Common;
using ZenreVex;
using ZenreVex.DataView;
using System;

namespace ZenreVex.DataView
{
    public class ReportFilterViewModel : ViewModelBase<ReportFilter>, IReportHandDataFilterChangedObserver , ITournamentFilterChangedObserver ,
        Common.IRangeChangedObserver
    {
        private readonly IReportFilterChangedObserver observer;
        /// <summary>
        /// True only while SetModel runs; during that time the three change handlers do nothing, so
        /// notifications from children being built never reach the observer.
        /// </summary>
        private bool initialized;
        private bool isTournamentInfoFilterVisible;
        private bool isReportHandDataFilterVisibble;
        private ReportHandDataFilterViewModel reportHandDataFilter;
        private TournamentInfoFilterViewModel tournamentInfoFilter;
        private ZenreVex.Common.RangeViewModel rebuysRange;

        public ReportFilterViewModel(ReportFilter model, IReportFilterChangedObserver observer) : base(model)
        {
            // May be null; every handler checks it before notifying.
            this.observer = observer;
        }

        public override void SetModel(ReportFilter model)
        {
            initialized = true;

            // The hand data child is replaced on every call, while the tournament child is created
            // only the first time and reused afterwards through its own SetModel.
            ReportHandDataFilter = new ReportHandDataFilterViewModel(model.ReportHandDataFilter, this, true, null);

            if (TournamentInfoFilter == null)
                TournamentInfoFilter = new TournamentInfoFilterViewModel(model.TournamentInfoFilter, this, true, null);
            else
                TournamentInfoFilter.SetModel(model.TournamentInfoFilter);

            // A new range view model is built on each call, with this object passed as its
            // observer.
            RebuysRange = new Common.RangeViewModel(model.RebuysRange, this, null) { IsRightInfinityPossible = false };

            // Cleared so that later edits in any child are forwarded again.
            initialized = false;
        }

        /// <summary>
        /// Updates model with current view model state 
        /// </summary>
        public override ReportFilter GetModel(ReportFilter model)
        {
            // Overwrites all three child parts of the passed model and returns that same instance.
            model.ReportHandDataFilter = ReportHandDataFilter.GetModel();
            model.TournamentInfoFilter = TournamentInfoFilter.GetModel();

            model.RebuysRange = RebuysRange.GetModel();
            return model;
        }

        /// <summary>
        /// Plain flags that raise no property change, unlike the child view model properties below.
        /// </summary>
        public bool IsTournamentInfoFilterVisible
        {
            get { return isTournamentInfoFilterVisible; }
            set { isTournamentInfoFilterVisible = value; }
        }

        public bool IsReportHandDataFilterVisibble
        {
            get { return isReportHandDataFilterVisibble; }
            set { isReportHandDataFilterVisibble = value; }
        }

        public ReportHandDataFilterViewModel ReportHandDataFilter
        {
            get { return reportHandDataFilter; }
            set
            {
                reportHandDataFilter = value;
                RaisePropertyChanged("ReportHandDataFilter");
            }
        }

        public TournamentInfoFilterViewModel TournamentInfoFilter
        {
            get { return tournamentInfoFilter; }
            set
            {
                tournamentInfoFilter = value;
                RaisePropertyChanged("TournamentInfoFilter");
            }
        }

        public ZenreVex.Common.RangeViewModel RebuysRange
        {
            get { return rebuysRange; }
            set
            {
                rebuysRange = value;
                RaisePropertyChanged("RebuysRange");
            }
        }


        public void OnReportHandDataFilterChanged(ReportHandDataFilter filter)
        {
            // All three handlers behave the same way: the changed value passed in is ignored, and
            // the whole model is rebuilt before it is sent on.
            if (!initialized)
            {
                if (observer != null)
                    observer.OnReportFilterChanged(GetModel());
            }
        }

        public void OnTournamentFilterChanged(TournamentInfoFilter filter)
        {
            if (!initialized)
            {
                if (observer != null)
                    observer.OnReportFilterChanged(GetModel());
            }
        }


        public void OnRangeChanged(Common.Range range)
        {
            if (!initialized)
            {
                if (observer != null)
                    observer.OnReportFilterChanged(GetModel());
            }
        }
    }
}
