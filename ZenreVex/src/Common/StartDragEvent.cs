using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Common
{
    /// <summary>
    /// Attached behaviour that raises DragInitiated (bubbling) and PreviewDragInitiated (tunnelling)
    /// on an enabled element once the left button, pressed on it, moves past the system drag
    /// distance.
    /// </summary>
    public static class StartDragEvent
    {
        public static readonly RoutedEvent DragInitiatedEvent = EventManager.RegisterRoutedEvent(
            "DragInitiated", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartDragEvent));

        public static readonly RoutedEvent PreviewDragInitiatedEvent = EventManager.RegisterRoutedEvent(
            "PreviewDragInitiated", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(StartDragEvent));

        /// <summary>
        /// Setting it hooks or unhooks the mouse handlers through OnEnabledChanged.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled", typeof(bool), typeof(StartDragEvent), new PropertyMetadata(false, OnEnabledChanged));

        /// <summary>
        /// Private press point in the element's own coordinates; null while no press is pending.
        /// </summary>
        private static readonly DependencyProperty StartPointProperty = DependencyProperty.RegisterAttached(
            "StartPoint", typeof(Point?), typeof(StartDragEvent), new PropertyMetadata(null));

        public static void SetEnabled(DependencyObject d, bool value)
        {
            d.SetValue(EnabledProperty, value);
        }

        public static bool GetEnabled(DependencyObject d)
        {
            return (bool)d.GetValue(EnabledProperty);
        }

        /// <summary>
        /// This Add...Handler naming lets XAML attach handlers as StartDragEvent.DragInitiated;
        /// elements that are not UIElement are ignored.
        /// </summary>
        public static void AddDragInitiatedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            (d as UIElement)?.AddHandler(DragInitiatedEvent, handler);
        }

        public static void AddPreviewDragInitiatedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            (d as UIElement)?.AddHandler(PreviewDragInitiatedEvent, handler);
        }

        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is UIElement element))
                return;

            // Removing first means setting true twice doesn't subscribe twice; removing a handler
            // that was never added does nothing.
            element.PreviewMouseLeftButtonDown -= OnMouseDown;
            element.PreviewMouseMove -= OnMouseMove;
            element.PreviewMouseLeftButtonUp -= OnMouseUp;

            if ((bool)e.NewValue)
            {
                // Preview (tunnelling) events, so presses and moves are seen even when a child
                // marks them handled.
                element.PreviewMouseLeftButtonDown += OnMouseDown;
                element.PreviewMouseMove += OnMouseMove;
                element.PreviewMouseLeftButtonUp += OnMouseUp;
            }
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            element.SetValue(StartPointProperty, e.GetPosition(element));
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).SetValue(StartPointProperty, null);
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var element = (UIElement)sender;
            var start = (Point?)element.GetValue(StartPointProperty);

            // The button must still be down: a release outside the element skips OnMouseUp and
            // leaves an old point, which this check ignores.
            if (start == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            Vector shift = e.GetPosition(element) - start.Value;

            // One axis reaching its system minimum is enough; only when both stay below does it
            // wait. With minimums of 4, a move of (4, 0) starts the drag.
            if (System.Math.Abs(shift.X) < SystemParameters.MinimumHorizontalDragDistance &&
                System.Math.Abs(shift.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            // Cleared before raising, so one press starts at most one drag.
            element.SetValue(StartPointProperty, null);
            // Preview first, then the bubbling event; each has its own args, so the second is
            // raised even if the first was marked handled.
            element.RaiseEvent(new RoutedEventArgs(PreviewDragInitiatedEvent, element));
            element.RaiseEvent(new RoutedEventArgs(DragInitiatedEvent, element));
        }
    }
}
