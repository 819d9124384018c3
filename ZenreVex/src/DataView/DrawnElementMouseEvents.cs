using System.Windows;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Mouse events for the drawn elements of an element that implements IDrawnElementsHitTester:
    /// when enabled, MouseHoverDrawnElement is raised each time the mouse comes onto another
    /// drawn element.
    /// </summary>
    public static class DrawnElementMouseEvents
    {
        public delegate void DrawnElementRoutedEventHandler(object sender, DrawnElementEventArgs e);

        /// <summary>
        /// Bubbles, so handlers on ancestors also see the hover.
        /// </summary>
        public static readonly RoutedEvent MouseHoverDrawnElementEvent = EventManager.RegisterRoutedEvent(
            "MouseHoverDrawnElement", RoutingStrategy.Bubble, typeof(DrawnElementRoutedEventHandler), typeof(DrawnElementMouseEvents));

        /// <summary>
        /// Off by default. Setting it hooks MouseMove and MouseLeave on a UIElement.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(DrawnElementMouseEvents), new PropertyMetadata(false, OnEnabledChanged));

        /// <summary>
        /// Private memory of the last hovered drawn element per element, so the event fires only on
        /// change.
        /// </summary>
        private static readonly DependencyProperty HoveredDrawnElementProperty =
            DependencyProperty.RegisterAttached("HoveredDrawnElement", typeof(object), typeof(DrawnElementMouseEvents), new PropertyMetadata(null));

        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        public static void AddMouseHoverDrawnElementHandler(UIElement element, DrawnElementRoutedEventHandler handler)
        {
            element.AddHandler(MouseHoverDrawnElementEvent, handler);
        }

        public static void RemoveMouseHoverDrawnElementHandler(UIElement element, DrawnElementRoutedEventHandler handler)
        {
            element.RemoveHandler(MouseHoverDrawnElementEvent, handler);
        }

        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            // Handlers are removed first, so setting true twice never attaches them twice.
            // Removing a handler that was never added does nothing.
            element.MouseMove -= OnMouseMove;
            element.MouseLeave -= OnMouseLeave;
            if ((bool)e.NewValue)
            {
                element.MouseMove += OnMouseMove;
                element.MouseLeave += OnMouseLeave;
            }
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            // The element must implement IDrawnElementsHitTester, or this cast throws on the first
            // mouse move.
            var drawnElement = ((IDrawnElementsHitTester)element).GetHitedDrawnElement(e.GetPosition(element));
            // Reference comparison: staying on the same drawn element raises nothing.
            if (drawnElement == element.GetValue(HoveredDrawnElementProperty))
                return;

            element.SetValue(HoveredDrawnElementProperty, drawnElement);
            // Moving onto empty space (null) resets the memory without raising, so coming back
            // onto the same element raises again.
            if (drawnElement != null)
                element.RaiseEvent(new DrawnElementEventArgs(MouseHoverDrawnElementEvent, drawnElement));
        }

        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            ((UIElement)sender).SetValue(HoveredDrawnElementProperty, null);
        }
    }
}
