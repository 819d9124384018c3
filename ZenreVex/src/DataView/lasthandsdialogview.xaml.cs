/*
 * Code-behind of a dialog that lists a player's last hands. It puts the saved showdown-only choice
 * into its checkbox and builds the hand list from it. Each toggle of the box saves the new choice
 * to the notes-icon config and rebuilds the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Config;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for LastHandsDialogView.xaml
    /// </summary>
    public partial class LastHandsDialogView : UserControl
    {
        public LastHandsDialogView(NicknameRoom player, int maxHandsCount, IEnumerable<NoteGroup> noteGroups)
        {
            Player = player;
            MaxHandsCount = maxHandsCount;
            NoteGroups = noteGroups;

            // Player, MaxHandsCount and NoteGroups are set first because ShowHands below reads
            // them, and InitializeComponent must run before the named controls are used.
            InitializeComponent();

            CheckBoxShowdownsOnly.IsChecked = ConfigNotesIcon.I.ToShowOnlyWithShowdown;
            ShowHands(ConfigNotesIcon.I.ToShowOnlyWithShowdown);
        }

        public NicknameRoom Player { get; set; }
        public int MaxHandsCount { get; set; }
        public IEnumerable<NoteGroup> NoteGroups { get; set; }

        private void CheckBoxShowdownsOnly_Checked(object sender, RoutedEventArgs e)
        {
            ConfigNotesIcon.I.ToShowOnlyWithShowdown = true;
            ConfigNotesIcon.I.Save();

            ShowHands(true);
        }

        private void CheckBoxShowdownsOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            ConfigNotesIcon.I.ToShowOnlyWithShowdown = false;
            ConfigNotesIcon.I.Save();

            ShowHands(false);
        }

        private void ShowHands(bool onlyShowdown)
        {
            // Each call replaces the list with a new HandListView. Showdown-only takes hands with
            // known cards, otherwise all last hands; both are capped at MaxHandsCount and keep
            // only pots of at least MinPotSizeToShowInBB big blinds.
            var lastHandsProvider = Workflow.Get<ILastHandsProvider>();

            ContentControlHandList.Content = new HandListView(

            onlyShowdown ?
            lastHandsProvider.GetLastHandsKnownCards(Player, MaxHandsCount).Where(
                x => x.FinalPotSizeInBB >= ConfigNotesIcon.I.MinPotSizeToShowInBB) :
            lastHandsProvider.GetLastHands(Player, MaxHandsCount).Where
            (x => x.FinalPotSizeInBB >= ConfigNotesIcon.I.MinPotSizeToShowInBB),

            Player.Nickname, null, NoteGroups);
        }
    }
}
