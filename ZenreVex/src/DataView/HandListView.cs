using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Replayer;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A list of hands of a player, under the name of the filter or filter group they came from:
    /// for each hand its date, the player's cards, what he won in big blinds, and the note groups
    /// that hold it. A hand opens in the replayer and can be dragged into a note.
    /// </summary>
    public class HandListView : UserControl
    {
        public HandListView(IEnumerable<Hand> hands, string nickname, FilterGroup filterGroup, IEnumerable<NoteGroup> noteGroups, int filterId = 0)
        {
            var groups = noteGroups?.ToList() ?? new List<NoteGroup>();
            var list = new StackPanel { Margin = new Thickness(8) };

            var title = filterId != 0 ? filterId.GetEntity<Filter>()?.Name : filterGroup?.Name;
            if (title != null)
                list.Children.Add(new TextBlock { Text = title, FontSize = 14, FontWeight = FontWeights.SemiBold, Foreground = Brushes.White, Margin = new Thickness(0, 0, 0, 6) });

            var handsList = hands.ToList();
            foreach (var hand in handsList)
            {
                var player = hand.GetPlayer(nickname);
                // A double click replays the list from the hand; a drag carries the hand, into a note.
                var row = new Grid { Background = Brushes.Transparent };
                row.MouseLeftButtonDown += (s, e) =>
                {
                    if (e.ClickCount == 2)
                        Workflow.Get<ReplayerService>().ShowHands(handsList, handsList.IndexOf(hand));
                };
                row.MouseMove += (s, e) =>
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                        DragDrop.DoDragDrop(row, new DragInfo().AddData(hand), DragDropEffects.Copy);
                };
                row.AddColumns(4);
                row.AddChild(Cell(hand.DatePlayed.ToString("g", CultureInfo.CurrentCulture), "#FFB0B0B0"), 0, 0);
                row.AddChild(Cell(player?.PocketCards?.ToString() ?? "--", "#FFFFFFFF"), 1, 0);
                var wonInBb = player == null || hand.BBAmount == 0 ? 0 : player.AmountWonInHand / hand.BBAmount;
                row.AddChild(Cell(System.Math.Round(wonInBb, 1).ToString(CultureInfo.InvariantCulture) + " bb", wonInBb >= 0 ? "#FF66BB6A" : "#FFEF5350"), 2, 0);
                row.AddChild(Cell(string.Join(", ", groups.Where(x => x.HandIds.Contains(hand.IdInDatabase)).Select(x => x.Name)), "#FFFFC107"), 3, 0);
                list.Children.Add(row);
            }

            if (list.Children.Count == (title != null ? 1 : 0))
                list.Children.Add(Cell("No hands", "#FFB0B0B0"));

            Content = new ScrollViewer { Content = list, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static TextBlock Cell(string text, string color)
        {
            return new TextBlock { Text = text, FontSize = 12, Foreground = color.ToBrush(), Margin = new Thickness(0, 1, 12, 1) };
        }
    }
}
