/*
 * Attaches an IVerticalScrollingObserver to an element and forwards its downward scrolls. When the
 * property gets a non-null value, a ScrollViewer is found and a handler is subscribed to its
 * ScrollChanged event. On each downward scroll, the handler reports the content height, offset and
 * viewport height to the observer.
 */
using System.Windows;
using System.Windows.Controls;
using Common;

namespace ZenreVex.DataView
{
  public class ScrollingObserverHelper
  {
    public static readonly DependencyProperty VerticalScrollingObserverProperty =
      DependencyProperty.RegisterAttached(
        "VerticalScrollingObserver",
        typeof(IVerticalScrollingObserver),
        typeof(ScrollingObserverHelper),
        new PropertyMetadata(default(IVerticalScrollingObserver), OnVerticalScrollingObserverChanged));

    public static IVerticalScrollingObserver GetVerticalScrollingObserver(DependencyObject obj)
    {
      return (IVerticalScrollingObserver) obj.GetValue(VerticalScrollingObserverProperty);
    }

    public static void SetVerticalScrollingObserver(DependencyObject obj, IVerticalScrollingObserver value)
    {
      obj.SetValue(VerticalScrollingObserverProperty, value);
    }

    private static void OnVerticalScrollingObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (e.NewValue != null)
      {
              // The element is used directly if it is a ScrollViewer; otherwise a ScrollViewer is
              // searched for among its children, and a null result is checked below.
              var scrollViewer = d as ScrollViewer ?? ((FrameworkElement) d).FindChild<ScrollViewer>();

              void OnVerticalScroll(object s,            ScrollChangedEventArgs e1)
              {
                // Only scrolling down is reported; upward scrolls, and changes with zero vertical
                // movement, are ignored.
                if (e1.VerticalChange > 0)
                {
                  // The observer is read from the element each time the event fires rather than
                  // captured here, so the value currently set on the element is the one called.
                  GetVerticalScrollingObserver(d)?.OnVerticalScroll(scrollViewer.ExtentHeight, scrollViewer.VerticalOffset,
                    scrollViewer.ViewportHeight);
                }
              }

              if (scrollViewer != null)
              {
                    scrollViewer.ScrollChanged += OnVerticalScroll;
              }
      }
    }
  }
}
