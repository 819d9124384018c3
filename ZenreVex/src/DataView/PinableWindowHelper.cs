using System.Windows;
using System.Windows.Input;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A pinned popup stays open when the popups around it close.
    /// </summary>
    public static class PinableWindowHelper
    {
        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.RegisterAttached("IsPinned", typeof(bool), typeof(PinableWindowHelper), new PropertyMetadata(false));

        public static bool GetIsPinned(this DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPinnedProperty);
        }

        public static void SetIsPinned(DependencyObject obj, bool value)
        {
            obj.SetValue(IsPinnedProperty, value);
        }

        /// <summary>
        /// A right click on the window pins it; returns the window.
        /// </summary>
        public static T ToPinOnRightClick<T>(T wnd) where T : Window
        {
            wnd.MouseRightButtonUp += (s, e) => SetIsPinned(wnd, true);
            return wnd;
        }

        /// <summary>
        /// Moving the window by the mouse pins it, when value is true; returns the window.
        /// </summary>
        public static T ToPinOnMoved<T>(T wnd, bool value) where T : Window
        {
            if (value)
                MovingHelper.AddMovedHandler(wnd, (s, e) => SetIsPinned(wnd, true));
            return wnd;
        }

        public static void CloseIfNotPinned(this Window wnd)
        {
            if (!GetIsPinned(wnd))
                wnd.Close();
        }
    }
}
