/*
 * Attached boolean that, when set true, ties a UIElement's Visibility to its IsEnabled. Disabled
 * elements are Collapsed, so they take no layout space, and enabled ones are Visible. The current
 * state is applied at once and then kept in sync by an IsEnabledChanged handler.
 */
using Common;
using System.Windows;

namespace ZenreVex.Common
{
    public class CollapseOnDisabled
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool),
                typeof(CollapseOnDisabled),
                new PropertyMetadata(false, OnEnable));

        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        private static void OnEnable(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as UIElement;

            // Only a change to true acts. Setting false later leaves the subscription and the
            // current Visibility as they are.
            if ((bool)e.NewValue == true)
            {
                // Applied once at attach time, because IsEnabledChanged fires only on a later
                // change.
                if (!el.IsEnabled)
                    el.Visibility = Visibility.Collapsed;
                else
                    el.Visibility = Visibility.Visible;

                el.IsEnabledChanged += (s, _) =>
                {
                    // Reads el.IsEnabled from the captured element rather than from the event
                    // args. Both give the same value, since el is the sender.
                    if (!el.IsEnabled)
                        el.Visibility = Visibility.Collapsed;
                    else
                        el.Visibility = Visibility.Visible;
                };
            }
        }
    }
}
