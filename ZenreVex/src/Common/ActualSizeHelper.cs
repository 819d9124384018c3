/*
 * Lets markup attach an IActualSizeObserver to a FrameworkElement. Whenever the element's size
 * changes, its read-only ActualWidth and ActualHeight are copied into that observer.
 */
using System.Windows;

namespace ZenreVex.Common
{
    public class ActualSizeHelper
    {
        /// <summary>
        /// Default null. The change callback does all the wiring, so nothing happens until an
        /// observer is actually assigned.
        /// </summary>
        public static readonly DependencyProperty ActualSizeObserverProperty =
          DependencyProperty.RegisterAttached("ActualSizeObserver",
                                              typeof(IActualSizeObserver),
                                              typeof(ActualSizeHelper),
                                              new PropertyMetadata(null, OnActualSizeObserverChanged));

        public static IActualSizeObserver GetActualSizeObserver(DependencyObject obj)
        {
            return (IActualSizeObserver)obj.GetValue(ActualSizeObserverProperty);
        }

        public static void SetActualSizeObserver(DependencyObject obj, IActualSizeObserver value)
        {
            obj.SetValue(ActualSizeObserverProperty, value);
        }

        private static void OnActualSizeObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as FrameworkElement;
            var observer = GetActualSizeObserver(d);

            // A null observer adds no handler. The observer receives values only when SizeChanged
            // fires, not at the moment it is attached.
            if (observer != null)
                el.SizeChanged += (s, e1) =>
                  {
                      // The lambda captures the observer found when the property changed and
                      // writes to that instance on every later resize.
                      observer.ActualHeight = el.ActualHeight;
                      observer.ActualWidth = el.ActualWidth;
                  };
        }
    }
}
