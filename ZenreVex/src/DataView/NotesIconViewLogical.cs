using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A notes icon, bright when the player has notes and dim when he has none; its tooltip
    /// lists the notes, and a click opens them.
    /// </summary>
    public class NotesIconViewLogical : FrameworkElementLogical
    {
        private readonly StatisticsViewData data;

        public NotesIconViewLogical(StatisticsViewData data, StatisticsViewContext context)
        {
            this.data = data;
            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public override FrameworkElement GetRootView()
        {
            var notes = data.PlayerNotes?.Notes;
            var hasNotes = notes != null && notes.Count > 0;
            var view = SetProperties(new TextBlock
            {
                Text = "\u270E",
                FontSize = 12,
                Foreground = (hasNotes ? "#FFFFC107" : "#FF757575").ToBrush(),
                ToolTip = hasNotes ? string.Join("\n", notes) : null
            });
            // A click opens the notes on the player with his last hands, in place of the popup
            // the HUD item opens.
            view.MouseLeftButtonDown += (s, e) =>
            {
                new NotesWindow(data.Player, data.NoteGroups).Show();
                e.Handled = true;
            };
            return view;
        }

        public override string ToString()
        {
            return "[Notes]";
        }
    }
}
