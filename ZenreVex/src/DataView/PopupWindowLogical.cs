using System.Windows;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The logic of a popup window that shows one logical child, such as a main popup.
    /// </summary>
    public class PopupWindowLogical : FrameworkElementLogical
    {
        /// <summary>
        /// Whether moving the window by the mouse pins it.
        /// </summary>
        public bool PinOnMoved = true;

        public PopupWindowLogical(FrameworkElementLogical content)
        {
            AddLogicalChild(content);
        }

        public override FrameworkElement GetRootView()
        {
            return new PopupWindow(5, 5);
        }

        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((Window)rootView).Content = child;
        }

        public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            if (((Window)rootView).Content == child)
                ((Window)rootView).Content = null;
        }
    }
}
