using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The postflop diagram of a filter's stat: a bar for each hand group the player's hands fell
    /// in, as long as the group's share of the hands, with the share in percent and the hands
    /// count when the cell asks for them. Vertical diagrams stand their bars side by side.
    /// </summary>
    public class PostflopDiagramViewLogical : FrameworkElementLogical
    {
        private const double BarThickness = 6;
        private const double BarLength = 60;

        private readonly PostflopDiagramCellContent content;
        private readonly StatisticsViewData data;
        private readonly StatisticsViewContext context;

        public PostflopDiagramViewLogical(PostflopDiagramCellContent content, StatisticsViewData data, StatisticsViewContext context)
        {
            this.content = content;
            this.data = data;
            this.context = context;
        }

        public override FrameworkElement GetRootView()
        {
            // A vertical diagram places its groups side by side with upright bars; a horizontal
            // one stacks its groups, each with a lying bar.
            var panel = new StackPanel { Orientation = content.IsVertical ? Orientation.Horizontal : Orientation.Vertical };
            var filter = content.FilterId.GetEntity<Filter>();
            // With no filter or no diagram data, the panel is returned empty but still gets the
            // common properties.
            var proxy = filter == null ? null : data.StatData?.GetPostlopDiagramDataProxy(filter);
            if (proxy == null)
                return SetProperties(panel);

            var total = proxy.HandsByGroups.Values.Sum(x => x.Count);
            // Groups with no hands get no bar. They add nothing to total either.
            foreach (var group in proxy.HandsByGroups.Where(x => x.Value.Count > 0))
            {
                // Example: groups of 3 and 1 hands give shares 0.75 and 0.25, so bars of 45 and 15
                // out of 60.
                var share = total == 0 ? 0 : (double)group.Value.Count / total;
                var bar = new Rectangle
                {
                    Fill = "#FF42A5F5".ToBrush(),
                    Width = content.IsVertical ? BarThickness : BarLength * share,
                    Height = content.IsVertical ? BarLength * share : BarThickness,
                    VerticalAlignment = content.IsVertical ? VerticalAlignment.Bottom : VerticalAlignment.Center,
                    Margin = new Thickness(1)
                };
                var item = new StackPanel { Orientation = content.IsVertical ? Orientation.Vertical : Orientation.Horizontal };
                item.Children.Add(bar);
                // Math.Round rounds halves to even, so 12.5% shows as 12%. Example: share 1/3 with
                // 5 hands gives "33% 5"; the space appears only when both parts are shown.
                var text = (content.ShowPercents ? System.Math.Round(share * 100).ToString(CultureInfo.InvariantCulture) + "%" : null)
                           + (content.ShowPercents && content.ShowHandsCount ? " " : null)
                           + (content.ShowHandsCount ? group.Value.Count.ToString(CultureInfo.InvariantCulture) : null);
                if (text != null)
                    item.Children.Add(new TextBlock { Text = text, FontSize = 9, Foreground = Brushes.White, Margin = new Thickness(2, 0, 0, 0) });
                panel.Children.Add(item);
            }
            return SetProperties(panel);
        }
    }
}
