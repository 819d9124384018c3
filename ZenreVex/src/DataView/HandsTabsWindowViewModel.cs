using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The hands window's tabs; a new tab is opened in front.
    /// </summary>
    public class HandsTabsWindowViewModel : ObservableObject
    {
        public ObservableCollection<HandsTabViewModel> Tabs { get; } = new ObservableCollection<HandsTabViewModel>();

        private HandsTabViewModel _selectedTab;
        public HandsTabViewModel SelectedTab
        {
            get { return _selectedTab; }
            set { _selectedTab = value; RaisePropertyChanged(nameof(SelectedTab)); }
        }

        /// <summary>
        /// Tabs.Add comes before selection, so SelectedTab is always a tab already in Tabs; the
        /// newest tab is both last and selected.
        /// </summary>
        public void AddTab(string header, List<int> handIds, IPlayersProvider players)
        {
            var tab = new HandsTabViewModel(header, handIds, players);
            Tabs.Add(tab);
            SelectedTab = tab;
        }
    }
}
