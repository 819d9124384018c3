using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Poker;

namespace ZenreVex.Common.SearchDialog
{
    /// <summary>
    /// Lists the players whose nickname the typed words hit, best hits first; OK or a double click
    /// picks the selected one.
    /// </summary>
    public partial class SearchPlayerDialogView
    {
        /// <summary>
        /// At most 50 hits are shown; lower-ranked ones are dropped.
        /// </summary>
        private const int MaxResultsCount = 50;

        private readonly List<NicknameRoom> _players;
        private readonly ISearchHitPolicy _searchHitPolicy = new SearchHitPolicyWordByWord();

        public SearchPlayerDialogView(List<NicknameRoom> players)
        {
            _players = players;
            InitializeComponent();
            SearchBox.Focus();
        }

        /// <summary>
        /// Null when nothing is selected; the cast needs every list item to be a NicknameRoom.
        /// </summary>
        public NicknameRoom? SelectedPlayer => (NicknameRoom?)PlayersList.SelectedItem;

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the search text is lowercased, with the current culture; nicknames reach the
            // policy unchanged.
            var searchedText = SearchBox.Text.ToLower();
            PlayersList.ItemsSource = _players
                .Select(x => (Player: x, Priority: _searchHitPolicy.GetHitSearchedTextPriority(x.Nickname, searchedText)))
                .Where(x => x.Priority != int.MaxValue)
                .OrderBy(x => x.Priority)
                .Take(MaxResultsCount)
                .Select(x => x.Player)
                .ToList();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // Without a selection OK does nothing and the dialog stays open.
            if (PlayersList.SelectedItem != null)
                DialogResult = true;
        }
    }
}
