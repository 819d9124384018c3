using System.Windows.Controls;

namespace ZenreVex.Database
{
    /// <summary>
    /// The players list; its DataContext is a PlayersListViewModel.
    /// </summary>
    public partial class PlayersListView : UserControl
    {
        public PlayersListView()
        {
            InitializeComponent();
        }
    }
}
