/*
 * Tab control that shows tournament win graphs for four periods: all time, six months, three
 * months and last month. The constructor starts a background task that sorts every summary into
 * the period lists by its age in days. A continuation then hands tab building to the dispatcher.
 * The lists are written by that task and read after it ends. A period gets a tab only if it has at
 * least one summary, and each tab wraps its own view model, in the main currency, inside a
 * LoadingControl.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.Properties;
using MaterialDalronexDesign;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public class TournamentsWinGraphsByPeriod : MaterialTabControl
    {
        #region Fields

        /// <summary>
        /// Lazy, so the style lookup runs on first use in SummariesLoadedOld and not in the
        /// constructor.
        /// </summary>
        private readonly Lazy<Style> ManualPopupStyle;

        /// <summary>
        /// The period lists are nested: a summary under 31 days old ends up in all four.
        /// </summary>
        private List<PlayerTournamentSummary> _summariesForMonth = new List<PlayerTournamentSummary>();
        private List<PlayerTournamentSummary> _summariesFrom6Month = new List<PlayerTournamentSummary>();
        private List<PlayerTournamentSummary> _summariesFrom3Month = new List<PlayerTournamentSummary>();
        private List<PlayerTournamentSummary> _allSummaries = new List<PlayerTournamentSummary>();

        #endregion

        /// <summary>
        /// Sorts the summaries into periods in the background, then builds the tabs.
        /// </summary>
        public TournamentsWinGraphsByPeriod(PlayerTournamentSummaries playerTournamentSummaries)
        {
            ManualPopupStyle = new Lazy<Style>(() => (Style)TryFindResource(typeof(MaterialTabControl)));
            // ContinueWith without options runs TaskDone once FillSummariesLists ends, whether it
            // finished or threw.
            Task.Run(() => FillSummariesLists(playerTournamentSummaries)).ContinueWith(TaskDone);
        }

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillSummariesLists(PlayerTournamentSummaries playerTournamentSummaries)
        {
            foreach (var s in playerTournamentSummaries.GetAllSummaries())
            {
                // Age is measured from the current time when the task runs. Example: a tournament
                // started 100 days ago goes into the all-time and six-month lists, since 100 < 182
                // but not < 92.
                var period = DateTime.Now - s.DateStart;
                var days = period.TotalDays;

                _allSummaries.Add(s);

                // Each bound is checked on its own rather than as else-if, so a summary in a
                // shorter period is also in every longer one.
                if (days < 182d)
                {
                    _summariesFrom6Month.Add(s);
                }

                if (days < 92d)
                {
                    _summariesFrom3Month.Add(s);
                }

                if (days < 31d)
                {
                    _summariesForMonth.Add(s);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DispatcherOperation TaskDone(Task arg)
        {
            // Tab building creates and adds UI elements, so it is passed to DispatcherHelper at
            // Normal priority instead of running on the task's thread.
            Action action = () =>
            {
                SummariesLoadedOld();
            };
            return DispatcherHelper.Invoke(action, DispatcherPriority.Normal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SummariesLoadedOld()
        {
            Background = "#2c2c2c".ToBrush();
            Style = ManualPopupStyle.Value;
            MinWidth = 800d;
            MinHeight = 600d;
            // Tabs are appended in this order: all time, six months, three months, last month. A
            // period with no summaries gets no tab.
            if (_allSummaries.Count > 0)
            {
                // The same view model is both the view's DataContext and the LoadingControl's
                // IRequireLoad, so the loading wrapper and the graph share one object.
                var allReportViewModel = new TournamentsWinGraphReportViewModel(_allSummaries, ConfigCurrencies.I.MainCurrency);
                Items.Add(new TabItem
                {
                    Header = Properties.Common.AllTime,
                    Content = new LoadingControl
                    {
                        Content = new TournamentsWinGraphReportView
                        {
                            DataContext = allReportViewModel
                        },
                        IRequireLoad = allReportViewModel
                    }
                    .WithMargin(20, 20, 20, 20)
                });

            }

            if (_summariesFrom6Month.Count > 0)
            {
                var last6MonthReportViewModel = new TournamentsWinGraphReportViewModel(_summariesFrom6Month, ConfigCurrencies.I.MainCurrency);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.SixMonths,
                    Content = new LoadingControl
                    {
                        Content = new TournamentsWinGraphReportView
                        {
                            DataContext = last6MonthReportViewModel
                        },
                        IRequireLoad = last6MonthReportViewModel
                    }
                    .WithMargin(20, 20, 20, 20)
                });
            }

            if (_summariesFrom3Month.Count > 0)
            {
                var halfYearReportViewModel = new TournamentsWinGraphReportViewModel(_summariesFrom3Month, ConfigCurrencies.I.MainCurrency);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.ThreeMonths,
                    Content = new LoadingControl
                    {
                        Content = new TournamentsWinGraphReportView
                        {
                            DataContext = halfYearReportViewModel
                        },
                        IRequireLoad = halfYearReportViewModel
                    }.WithMargin(20, 20, 20, 20)
                });
            }

            if (_summariesForMonth.Count > 0)
            {
                var lastReportViewModel = new TournamentsWinGraphReportViewModel(_summariesForMonth, ConfigCurrencies.I.MainCurrency);

                Items.Add(new TabItem
                {
                    Header = Properties.Common.LastMonth,
                    Content = new LoadingControl
                    {
                        Content = new TournamentsWinGraphReportView
                        {
                            DataContext = lastReportViewModel
                        },
                        IRequireLoad = lastReportViewModel
                    }
                    .WithMargin(20, 20, 20, 20)
                });
            }
        }

        #endregion
    }
}
