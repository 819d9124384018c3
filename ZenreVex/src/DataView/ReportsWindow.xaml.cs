using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZenreVex.DataModel;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The player reports, shown by a ReportsWindowViewModel of its own.
    /// </summary>
    public partial class ReportsWindow
    {
        /// <summary>
        /// The tabs of the hands window opened from this window's reports; null while it is closed.
        /// </summary>
        private HandsTabsWindowViewModel _handsTabs;

        public ReportsWindow()
        {
            InitializeComponent();
            DataContext = new ReportsWindowViewModel();
        }

        /// <summary>
        /// Opens the hands of the row double-clicked in a tab of the hands window.
        /// </summary>
        private void OnRowDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((DataGrid)sender).SelectedItem is WinningsReportRow row)
                ShowHandsInTab(row.TitleText, row.ReportHandDatas);
        }

        /// <summary>
        /// Opens the big pots of the report in a tab of the hands window.
        /// </summary>
        private void OnBigPotsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((DataGrid)sender).ItemsSource is IEnumerable<ReportHandData> bigPots)
                ShowHandsInTab(Properties.Common.BigPots, bigPots);
        }

        /// <summary>
        /// The hands are shown for the player or alias the reports are of.
        /// </summary>
        private void ShowHandsInTab(string header, IEnumerable<ReportHandData> hands)
        {
            var players = ((ReportsWindowViewModel)DataContext).PlayerDialog.SelectedPlayersProvider;
            if (players == null) return;

            if (_handsTabs == null)
            {
                _handsTabs = new HandsTabsWindowViewModel();
                var window = new HandsTabsWindow { Owner = this, Title = Properties.Common.Hands, DataContext = _handsTabs };
                window.Closed += (s, e) => _handsTabs = null;
                window.Show();
            }
            _handsTabs.AddTab(header, hands.Select(x => x.HandId).ToList(), players);
        }

        /// <summary>
        /// Opens the win graphs by period of the tournaments of the report's player.
        /// </summary>
        private void OnTournamentGraphsClick(object sender, RoutedEventArgs e)
        {
            var report = ((FrameworkElement)sender).DataContext as ReportViewModel;
            if (report?.Psd == null) return;

            new Window
            {
                Owner = this,
                Title = Properties.Poker.Graphs,
                SizeToContent = SizeToContent.WidthAndHeight,
                Content = new TournamentsWinGraphsByPeriod(report.Psd.TournamentSummaries)
            }.Show();
        }
    }
}
