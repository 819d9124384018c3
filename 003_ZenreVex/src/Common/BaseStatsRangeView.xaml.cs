using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Interaction logic for BaseStatsRangeView.xaml
    /// </summary>
    public class BaseStatsRangeView : UserControl
    {
    }
}
