/*
 * Backs a report date-range dialog where the user picks a preset, a last-N-hours or last-N-days
 * count, or typed start and end dates. SetModel copies a ReportDateRange into the bindable
 * properties and GetModel builds one back, while property changes recompute the resolved
 * SelectedDateStart and SelectedDateEnd through the model's GetDateRange. Applying, by command or
 * by closing the dialog, raises DateRangeChanged only when the range differs from
 * LastAppliedDateRange, and Cancel restores that last applied range. The modelSetting and
 * rangeApplying flags suppress the change reactions and the auto-apply on close while the view
 * model updates itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Common;

namespace ZenreVex.DataView
{
    public class ReportDateRangeViewModel : ObservableObject, IDataErrorInfo
    {
        /// <summary>
        /// Range last passed out through DateRangeChanged; ApplyRange compares against it and
        /// Cancel reloads it, so it must be assigned before either runs because both dereference
        /// it.
        /// </summary>
        public ReportDateRange LastAppliedDateRange;

        /// <summary>
        /// True while SetModel copies fields, so OnPropertyChanged neither flips selection flags
        /// nor recomputes the range on each assignment.
        /// </summary>
        private bool modelSetting;
        /// <summary>
        /// True during Cancel and ApplyRange, so their own closing of the dialog does not trigger
        /// another apply.
        /// </summary>
        private bool rangeApplying;

        public event Action<ReportDateRange> DateRangeChanged;

        public ReportDateRangeViewModel()
        {
            // Choices for the hour and day count pickers: 1 to 24 and 1 to 31.
            AvailableHours = Enumerable.Range(1, 24).ToList();
            AvailableDays = Enumerable.Range(1, 31).ToList();
            // The view model listens to its own notifications to keep selection flags and the
            // resolved range in step with edits.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Loads a stored range with reactions suppressed, then resolves SelectedDateStart and
        /// SelectedDateEnd directly, because OnPropertyChanged skipped that work.
        /// </summary>
        public void SetModel(ReportDateRange model)
        {
            modelSetting = true;

            AllTime = model.AllTime;
            Today = model.Today;
            Yesterday = model.Yesterday;
            ThisWeek = model.ThisWeek;
            LastWeek = model.LastWeek;
            ThisMonth = model.ThisMonth;
            LastMonth = model.LastMonth;
            ThisYear = model.ThisYear;
            LastYear = model.LastYear;
            IsLastHoursSelected = model.IsLastHoursSelected;
            IsLastDaysSelected = model.IsLastDaysSelected;
            IsSpecificDatesSelected = model.IsSpecificDatesSelected;
            // Counts of zero or below fall back to defaults: a stored LastHoursCount of 0 shows as
            // 12, a LastDaysCount of 0 as 3.
            LastHoursCount = model.LastHoursCount > 0 ? model.LastHoursCount : 12;
            LastDaysCount = model.LastDaysCount > 0 ? model.LastDaysCount : 3;
            DateEnds = model.DateEnds.ToString(DateFormat);
            // An unset start (default DateTime) becomes one month before the end; AddMonths keeps
            // the day where possible and clamps it to the last day of a shorter month.
            DateStarts = !model.DateStarts.Equals(default(DateTime))
                ? model.DateStarts.ToString(DateFormat)
                : model.DateEnds.AddMonths(-1).ToString(DateFormat);

            var dateRange = model.GetDateRange();
            if (dateRange != null)
            {
                SelectedDateStart = dateRange.StartDate;
                SelectedDateEnd = dateRange.EndDate;
            }

            modelSetting = false;
        }

        /// <summary>
        /// Typed dates are parsed only when specific dates are selected; otherwise the start stays
        /// at default and the end is stamped with the current time. ParseExact throws on text not
        /// matching DateFormat, which is why the paths that call this in specific-dates mode check
        /// CheckValidSpecificRange first.
        /// </summary>
        public ReportDateRange GetModel()
        {
            var model = new ReportDateRange
            {
                AllTime = this.AllTime,
                Today = this.Today,
                Yesterday = this.Yesterday,
                ThisWeek = this.ThisWeek,
                LastWeek = this.LastWeek,
                ThisMonth = this.ThisMonth,
                LastMonth = this.LastMonth,
                ThisYear = this.ThisYear,
                LastYear = this.LastYear,
                IsLastHoursSelected = this.IsLastHoursSelected,
                IsLastDaysSelected = this.IsLastDaysSelected,
                IsSpecificDatesSelected = this.IsSpecificDatesSelected,
                LastHoursCount = this.LastHoursCount,
                LastDaysCount = this.LastDaysCount,
                DateStarts = this.IsSpecificDatesSelected ? DateTime.ParseExact(this.DateStarts.Trim(), DateFormat, null) : default(DateTime),
                DateEnds = this.IsSpecificDatesSelected ? DateTime.ParseExact(this.DateEnds.Trim(), DateFormat, null) : DateTime.Now,
            };

            return model;
        }

        public List<int> AvailableHours { get; set; }
        public List<int> AvailableDays { get; set; }

        /// <summary>
        /// Resolved range bounds shown to the user, set from GetDateRange results;
        /// OnPropertyChanged ignores their changes so they never trigger a recompute.
        /// </summary>
        public DateTime SelectedDateStart
        {
            get => selectedDateStart;
            set
            {
                selectedDateStart = value;
                RaisePropertyChanged();
            }
        }
        public DateTime SelectedDateEnd
        {
            get => selectedDateEnd;
            set
            {
                selectedDateEnd = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each setter here raises a notification without comparing old and new values, so
        /// assigning the same value still runs OnPropertyChanged and recomputes the range.
        /// </summary>
        public bool AllTime
        {
            get => allTime;
            set
            {
                allTime = value;
                RaisePropertyChanged();
            }
        }

        public bool Today
        {
            get => today;
            set
            {
                today = value;
                RaisePropertyChanged();
            }
        }

        public bool Yesterday
        {
            get => yesterday;
            set
            {
                yesterday = value;
                RaisePropertyChanged();
            }
        }

        public bool ThisWeek
        {
            get => thisWeek;
            set
            {
                thisWeek = value;
                RaisePropertyChanged();
            }
        }

        public bool LastWeek
        {
            get => lastWeek;
            set
            {
                lastWeek = value;
                RaisePropertyChanged();
            }
        }

        public bool ThisMonth
        {
            get => thisMonth;
            set
            {
                thisMonth = value;
                RaisePropertyChanged();
            }
        }

        public bool LastMonth
        {
            get => lastMonth;
            set
            {
                lastMonth = value;
                RaisePropertyChanged();
            }
        }

        public bool ThisYear
        {
            get => thisYear;
            set
            {
                thisYear = value;
                RaisePropertyChanged();
            }
        }

        public bool LastYear
        {
            get => lastYear;
            set
            {
                lastYear = value;
                RaisePropertyChanged();
            }
        }

        public bool IsLastHoursSelected
        {
            get => isLastHoursSelected;
            set
            {
                isLastHoursSelected = value;
                RaisePropertyChanged();
            }
        }

        public bool IsLastDaysSelected
        {
            get => isLastDaysSelected;
            set
            {
                isLastDaysSelected = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSpecificDatesSelected
        {
            get => isSpecificDatesSelected;
            set
            {
                isSpecificDatesSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Editing this count marks the last-hours option as selected through OnPropertyChanged,
        /// except while SetModel is running.
        /// </summary>
        public int LastHoursCount
        {
            get => lastHoursCount;
            set
            {
                lastHoursCount = value;
                RaisePropertyChanged();
            }
        }

        public int LastDaysCount
        {
            get => lastDaysCount;
            set
            {
                lastDaysCount = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Text in DateFormat; editing it or DateEnds selects the specific-dates option, and the
        /// indexer below reports when it does not parse.
        /// </summary>
        public string DateStarts
        {
            get => dateStarts;
            set
            {
                dateStarts = value;
                RaisePropertyChanged();
            }
        }

        public string DateEnds
        {
            get => dateEnds;
            set
            {
                dateEnds = value;
                RaisePropertyChanged();
            }
        }

        public bool IsDialogOpened
        {
            get => isDialogOpened;
            set
            {
                var raised = isDialogOpened != value;
                isDialogOpened = value;
                RaisePropertyChanged();

                // Only an open-to-closed change outside Cancel and ApplyRange auto-applies, so
                // dismissing the dialog counts as applying a valid range; rangeApplying keeps
                // ApplyRange from re-entering itself when it closes the dialog.
                if (raised && !value && !rangeApplying && ApplyRangeCommand.CanExecute(null))
                    ApplyRangeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Shared pattern for parsing and displaying typed dates; being a public static field, a
        /// change affects every instance.
        /// </summary>
        public static string DateFormat = "dd.MM.yyyy";
        private DateTime selectedDateStart;
        private DateTime selectedDateEnd;
        private bool allTime;
        private bool today;
        private bool yesterday;
        private bool thisWeek;
        private bool lastWeek;
        private bool thisMonth;
        private bool lastMonth;
        private bool thisYear;
        private bool lastYear;
        private bool isLastHoursSelected;
        private bool isLastDaysSelected;
        private bool isSpecificDatesSelected;
        private int lastHoursCount;
        private int lastDaysCount;
        private string dateStarts;
        private string dateEnds;
        private bool isDialogOpened;

        #region Commands

        /// <summary>
        /// A new RelayCommand is built on each access, with CanApplyRange as its predicate.
        /// </summary>
        public ICommand ApplyRangeCommand => new RelayCommand(ApplyRange, CanApplyRange);
        
        public ICommand CancelCommand => new RelayCommand(Cancel);
        
        /// <summary>
        /// Recomputes the resolved bounds from the current properties; GetModel throws if specific
        /// dates are selected but their text does not parse.
        /// </summary>
        public void OnSelectedDateChanged()
        {
            onValueChanged(GetModel());
        }

        /// <summary>
        /// Only the specific-dates mode can be invalid; presets and counts can always be applied.
        /// </summary>
        private bool CanApplyRange()
        {
            if (IsSpecificDatesSelected)
                return CheckValidSpecificRange();

            return true;
        }

        /// <summary>
        /// Both strings must parse exactly in DateFormat and the start must not be after the end;
        /// the same day for both is accepted.
        /// </summary>
        private bool CheckValidSpecificRange()
        {
            if (!DateTime.TryParseExact(DateStarts, DateFormat, null, DateTimeStyles.None, out DateTime timeStart))
                return false;

            if (!DateTime.TryParseExact(DateEnds, DateFormat, null, DateTimeStyles.None, out DateTime timeEnd))
                return false;

            if (timeStart > timeEnd)
                return false;

            return true;
        }

        /// <summary>
        /// A null GetDateRange result leaves the previous bounds in place.
        /// </summary>
        private void onValueChanged(ReportDateRange range)
        {
            var dateRange = range.GetDateRange();
            if (dateRange != null)
            {
                SelectedDateStart = dateRange.StartDate;
                SelectedDateEnd = dateRange.EndDate;
            }
        }
        
        /// <summary>
        /// rangeApplying keeps the close from auto-applying; reloading LastAppliedDateRange then
        /// discards the edits made in the dialog.
        /// </summary>
        private void Cancel()
        {
            rangeApplying = true;
            IsDialogOpened = false;
            SetModel(LastAppliedDateRange);
            rangeApplying = false;
        }
        /// <summary>
        /// Subscribers are notified only when the new range differs from the last applied one by
        /// Equals, so reapplying the same choice is silent; the dialog closes either way.
        /// </summary>
        private void ApplyRange()
        {
            rangeApplying = true;
            var range = GetModel();
            if (!LastAppliedDateRange.Equals(range))
            {
                LastAppliedDateRange = range;
                DateRangeChanged?.Invoke(range);
            }

            IsDialogOpened = false;
            rangeApplying = false;
        }

        #endregion
        
        /// <summary>
        /// Editing a count or a typed date first selects its option; that flag setter re-enters
        /// this handler, so the recompute below can run twice for one edit.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (modelSetting)
                return;

            if (args.PropertyName == "LastDaysCount")
                IsLastDaysSelected = true;

            if (args.PropertyName == "LastHoursCount")
                IsLastHoursSelected = true;

            if (args.PropertyName == "DateStarts")
                IsSpecificDatesSelected = true;

            if (args.PropertyName == "DateEnds")
                IsSpecificDatesSelected = true;

            // Changes to the resolved bounds or the dialog state must not recompute, or setting
            // SelectedDateStart and SelectedDateEnd would feed back into this handler.
            if (args.PropertyName == "SelectedDateStart" || args.PropertyName == "SelectedDateEnd" ||
                args.PropertyName == "IsDialogOpened")
                return;

            // In specific-dates mode the recompute runs only on a valid range, since GetModel
            // would throw on unparseable text.
            if (IsSpecificDatesSelected)
            {
                if (CheckValidSpecificRange())
                    OnSelectedDateChanged();
            }
            else
                OnSelectedDateChanged();
        }

        #region IDataErrorInfo

        /// <summary>
        /// Validates the two typed date fields only, trimming before parsing so surrounding spaces
        /// pass; any other column returns null, meaning no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "DateStarts" && !DateTime.TryParseExact(DateStarts.Trim(), DateFormat, null, DateTimeStyles.None, out DateTime _))
                    return "Incorrect format";
                
                if (columnName == "DateEnds" && !DateTime.TryParseExact(DateEnds.Trim(), DateFormat, null, DateTimeStyles.None, out DateTime _))
                    return "Incorrect format";

                return null;
            }
        }

        public string Error { get; set; }

        #endregion

        /// <summary>
        /// Spans under 24 hours add hour and minute: a 12-hour span shows times, a 48-hour span
        /// only dates.
        /// </summary>
        public override string ToString()
        {
            if ((SelectedDateEnd - SelectedDateStart).TotalHours < 24)
                return $"{SelectedDateStart.ToString("dd.MM.yyyy H:mm")} - {SelectedDateEnd.ToString("dd.MM.yyyy H:mm")}";

            return $"{SelectedDateStart.ToString("dd.MM.yyyy")} - {SelectedDateEnd.ToString("dd.MM.yyyy")}";
        }
    }
}
