using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The cell's badge: its name in a small rounded frame.
    /// </summary>
    public class BadgeCellContentViewLogical : FrameworkElementLogical
    {
        private readonly Badge badge;

        public BadgeCellContentViewLogical(BadgeCellContent content, NicknameRoom player, GameTypeOption gameTypeOption, StatisticsViewContext context, StatisticsViewData data)
        {
            // The badge is looked up once, here. It may be null, and the ?. then leaves the text
            // empty.
            badge = content.BadgeId.GetEntity<Badge>();
            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public override FrameworkElement GetRootView()
        {
            // The frame colour is fixed here, not taken from the badge.
            return SetProperties(new Border
            {
                CornerRadius = new CornerRadius(3),
                Background = "#FF5C6BC0".ToBrush(),
                Padding = new Thickness(3, 0, 3, 0),
                Child = new TextBlock { Text = badge?.Name, FontSize = 10, Foreground = Brushes.White }
            });
        }

        public override string ToString()
        {
            // Returns "[Badge: ]" when no badge is found.
            return "[Badge: " + badge?.Name + "]";
        }
    }
}
