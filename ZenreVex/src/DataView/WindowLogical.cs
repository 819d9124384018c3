/*
 * Supplies a new WPF Window as the root view and carries Left, Right and IsTranparent values
 * alongside it.
 */
using System.Windows;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataView
{
    public class WindowLogical : FrameworkElementLogical
    {
        public double Left;
        public double Right;
        public bool IsTranparent;

        public override FrameworkElement GetRootView()
        {
            return new Window();
        }
    }
}
