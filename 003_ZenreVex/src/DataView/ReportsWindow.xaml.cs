using System.Windows;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The player reports, shown by a ReportsWindowViewModel of its own.
    /// </summary>
    public partial class ReportsWindow
    {
        public ReportsWindow()
        {
            InitializeComponent();
            DataContext = new ReportsWindowViewModel();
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
