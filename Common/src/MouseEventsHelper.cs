/*
 * Attached property that passes MouseLeave on a UIElement to an IMouseLeaveObserver.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    public class MouseEventsHelper
    {
        public static readonly DependencyProperty MouseLeaveObserverProperty =
            DependencyProperty.RegisterAttached("MouseLeaveObserver", typeof(IMouseLeaveObserver), typeof(MouseEventsHelper), new PropertyMetadata(null, MouseLeaveObserverChanged));

        public static IMouseLeaveObserver GetMouseLeaveObserver(DependencyObject obj)
        {
            return (IMouseLeaveObserver)obj.GetValue(MouseLeaveObserverProperty);
        }

        public static void SetMouseLeaveObserver(DependencyObject obj, IMouseLeaveObserver value)
        {
            obj.SetValue(MouseLeaveObserverProperty, value);
        }

        static void MouseLeaveObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler is added only when the value changes from null to non-null, so replacing
            // one observer with another keeps a single subscription. The handler looks up the
            // observer on each MouseLeave, so the newest one is called.
            if (e.NewValue != null && e.OldValue == null)
            {
                var el = d as UIElement;
                el.MouseLeave += (s, e1) =>
                {
                    GetMouseLeaveObserver(el).OnMouseLeave();
                };
            }
        }
        
    }
}
