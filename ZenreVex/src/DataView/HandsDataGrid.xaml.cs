/*
 * Code-behind for a grid of HandInTabsData rows. Double-clicking a row opens the replayer on every
 * row's hand in the grid's current order, starting at the clicked hand. Each change to the bound
 * collection makes the first column fit its width again.
 */
using Common;
using ZenreVex.Common;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ZenreVex.Replayer;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for HandsDataGrid.xaml
    /// </summary>
    public partial class HandsDataGrid : UserControl
    {
        public HandsDataGrid()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RootDataGrid_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (RootDataGrid.ItemsSource != null)
            {
                // The ItemsSource is taken as an ObservableCollection<HandInTabsData> so that
                // changes to its rows trigger UpdateLayout.
                ObjectExtentions.Cast<ObservableCollection<HandInTabsData>>(RootDataGrid.ItemsSource).CollectionChanged += UpdateLayout;
            }
        }

        /// <summary>
        /// Replays the hands of the tab, from the one double-clicked.
        /// </summary>
        private void RootDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selected = RootDataGrid.SelectedItem as HandInTabsData;
            if (selected == null)
                return;
            // Items follows the grid's current sort, so the replayer gets the hands in the order
            // shown, and IndexOf finds the clicked hand's place in that order.
            var hands = RootDataGrid.Items.OfType<HandInTabsData>().Select(x => x.Hand).ToList();
            Workflow.Get<ReplayerService>().ShowHands(hands, hands.IndexOf(selected.Hand));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLayout(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Setting the star column to zero and forcing a layout pass makes it measure again
            // when it is set back, so it fills the remaining width.
            RootDataGrid.Columns[0].Width = 0;
            RootDataGrid.UpdateLayout();
            RootDataGrid.Columns[0].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
        }
    }
}
