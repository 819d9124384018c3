/*
 * Builds a WPF DockPanel as the root view and adds each child to its Children collection, so any
 * number of children can dock inside it.
 */
using System.Windows;
using System.Windows.Controls;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public class DockPanelLogical : FrameworkElementLogical
    {
        public override FrameworkElement GetRootView()
        {
            return new DockPanel();
        }

        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            (rootView as DockPanel).Children.Add(child);
        }
    }
}
