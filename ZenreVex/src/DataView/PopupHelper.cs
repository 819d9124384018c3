using System.Windows;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Marks a window as a main popup, the root of the popups opened from its stats.
    /// </summary>
    public static class PopupHelper
    {
        public static readonly DependencyProperty IsMainPopupProperty =
            DependencyProperty.RegisterAttached("IsMainPopup", typeof(bool), typeof(PopupHelper), new PropertyMetadata(false));

        public static bool GetIsMainPopup(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMainPopupProperty);
        }

        public static void SetIsMainPopup(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMainPopupProperty, value);
        }
    }
}
