using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for BaseStatsRangeView.xaml
    /// </summary>
    public partial class BaseStatsRangeView : UserControl
    {
        public BaseStatsRangeView()
        {
            InitializeComponent();
        }
    }
}
