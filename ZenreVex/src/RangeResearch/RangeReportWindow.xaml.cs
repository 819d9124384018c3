namespace ZenreVex.RangeResearch
{
    /// <summary>
    /// The window of one range report: its filters, Build, Rebuild, Stop and Open, the progress
    /// and the players found.
    /// </summary>
    public partial class RangeReportWindow
    {
        public RangeReportWindow(RangeReportViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
