/*
 * Lays out a stat page: the root view is a new StatsPagePanel, and each child view is appended to
 * its Children in call order.
 */
using System.Windows;

namespace ZenreVex.DataView
{
    public class StatPageViewLogical : FrameworkElementLogical
    {
        public string Header;

        public override FrameworkElement GetRootView()
        {
            return new ZenreVex.Common.StatsPagePanel();
        }

        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            (rootView as Common.StatsPagePanel).Children.Add(child);
        }
    }
}
