using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A popup profile laid out for a player: a tab for each page, showing the page's items.
    /// </summary>
    public class MainPopupLogical : FrameworkElementLogical
    {
        private readonly StatisticsViewData data;
        private readonly StatisticsViewContext context;

        /// <summary>
        /// IsMainPopup is set on a clone of the context, not on the caller's context. A popup
        /// nested in an item uses the private constructor instead and never gets this flag from
        /// here.
        /// </summary>
        public MainPopupLogical(StatisticsViewData data, StatisticsViewContext context, PopupProfile popupProfile)
            : this(data, context.Clone().Do(x => x.IsMainPopup = true), popupProfile.Popup)
        {
        }

        /// <summary>
        /// Builds one tab per stat page, in page order. Each tab holds a page logical with one item
        /// logical per page item. An item whose content yields no logical is still added, just
        /// without a child.
        /// </summary>
        private MainPopupLogical(StatisticsViewData data, StatisticsViewContext context, Popup popup)
        {
            this.data = data;
            this.context = context;
            foreach (var page in popup.StatPages)
            {
                var pageLogical = new StatPageViewLogical { Header = page.Name };
                foreach (var item in page.Items)
                {
                    var itemLogical = new StatPageItemViewLogical(item, data, context) { Player = data.Player };
                    var content = GetContentLogical(item.Content, data, context);
                    if (content != null)
                        itemLogical.AddLogicalChild(content);
                    pageLogical.AddLogicalChild(itemLogical);
                }
                var tab = new TabItemLogical { Header = page.Name };
                tab.AddLogicalChild(pageLogical);
                AddLogicalChild(tab);
            }
        }

        /// <summary>
        /// The logic of what a stat page item shows: a stats table, a popup of its own, or a
        /// preflop or postflop diagram; null for other content.
        /// </summary>
        public static FrameworkElementLogical GetContentLogical(ProtoObject content, StatisticsViewData data, StatisticsViewContext context)
        {
            if (content is StatsTable)
                return new StatsTableViewLogical((StatsTable)content, data, context);
            // A popup inside an item recurses with a clone that keeps the given context's flags
            // and adds IsInnerPopup. An outer main popup's flag therefore carries into its inner
            // popups.
            if (content is Popup)
                return new MainPopupLogical(data, context.Clone().Do(x => x.IsInnerPopup = true), (Popup)content);
            if (content is PreflopDiagramOptions)
            {
                var options = (PreflopDiagramOptions)content;
                // Each diagram gets a copy of the data holding its own filter's stat data. With no
                // game-type stat data, that stat data is null.
                return new PreflopDiagramViewLogical(options, data.Clone().WithStatData(data.GameTypeStatData?.GetStatData(options.FilterId)), context, false, 0, null);
            }
            if (content is PostflopDiagramCellContent)
            {
                var diagram = (PostflopDiagramCellContent)content;
                return new PostflopDiagramViewLogical(diagram, data.Clone().WithStatData(data.GameTypeStatData?.GetStatData(diagram.FilterId)), context);
            }
            return null;
        }

        public override FrameworkElement GetRootView()
        {
            return new TabControl { Background = "#FF2C2C2C".ToBrush(), BorderThickness = new Thickness(0) };
        }

        /// <summary>
        /// The children are tab items, added straight to the TabControl's Items.
        /// </summary>
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((TabControl)rootView).Items.Add(child);
        }

        public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((TabControl)rootView).Items.Remove(child);
        }
    }
}
