/*
 * Raises a bubbling MouseHover routed event on an element after the pointer has stayed over it for
 * DelayMs milliseconds without a button press. Enable attaches MouseEnter and MouseLeave.
 * MouseEnter stores the element in shared static fields, starts a one-shot DispatcherTimer tagged
 * with it, and listens for PreviewMouseDown, which sets MousePressedUntilHoverEvent. On the tick,
 * the event is raised only if the tagged element is still the last one entered, the pointer has
 * not left, and no press was recorded.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Common;

namespace ZenreVex.Common
{
    public class MouseHovering
    {
        /// <summary>
        /// Bubbling, so a handler on an ancestor also receives hovers raised on enabled
        /// descendants.
        /// </summary>
        public static readonly RoutedEvent MouseHoverEvent = EventManager.RegisterRoutedEvent("MouseHover", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MouseHovering));

        /// <summary>
        /// This Add/Remove pair lets XAML attach MouseHover handlers. Targets that are not
        /// UIElements are ignored.
        /// </summary>
        public static void AddMouseHoverHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var uie = d as UIElement;
            if (uie != null)
                uie.AddHandler(MouseHoverEvent, handler);
        }

        public static void RemoveMouseHoverHandler(DependencyObject d, RoutedEventHandler handler)
        {
            var uie = d as UIElement;
            if (uie != null)
                uie.RemoveHandler(MouseHoverEvent, handler);
        }

        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(bool),
            new UIPropertyMetadata(false, OnEnableChanged));

        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        /// <summary>
        /// Hover delay in milliseconds, default 100. It is read on MouseEnter, so a change applies
        /// from the next entry.
        /// </summary>
        public static readonly DependencyProperty DelayMsProperty =
          DependencyProperty.RegisterAttached("DelayMs",
                                              typeof(int),
                                              typeof(MouseHovering),
                                              new UIPropertyMetadata(100));

        public static int GetDelayMs(DependencyObject obj)
        {
            return (int)obj.GetValue(DelayMsProperty);
        }

        public static void SetDelayMs(DependencyObject obj, int value)
        {
            obj.SetValue(DelayMsProperty, value);
        }

        /// <summary>
        /// Per-element marker set by a press between entry and the tick. When it is true, the tick
        /// suppresses the event and resets the marker.
        /// </summary>
        public static readonly DependencyProperty MousePressedUntilHoverEventProperty =
          DependencyProperty.RegisterAttached("MousePressedUntilHoverEvent",
                                              typeof(bool),
                                              typeof(MouseHovering),
                                              new PropertyMetadata(false));

        public static bool GetMousePressedUntilHoverEvent(DependencyObject obj)
        {
            return (bool)obj.GetValue(MousePressedUntilHoverEventProperty);
        }

        public static void SetMousePressedUntilHoverEvent(DependencyObject obj, bool value)
        {
            obj.SetValue(MousePressedUntilHoverEventProperty, value);
        }


        static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = d as UIElement;
            // Reads the value that has already been updated. Setting false detaches the static
            // handlers, and setting true attaches them.
            if (!GetEnable(d))
            {
                uie.MouseEnter -= MouseEnter;
                uie.MouseLeave -= MouseLeave;
            }
            else //attach
            {
                uie.MouseEnter += MouseEnter;
                uie.MouseLeave += MouseLeave;
            }
        }

        /// <summary>
        /// True while the pointer is over the last-entered element. MouseLeave clears it, so a
        /// timer that ticks after leaving raises nothing.
        /// </summary>
        private static bool flag;
        /// <summary>
        /// The last element entered, shared by all enabled elements. Entering a nested element
        /// replaces its parent here, so the parent's pending tick no longer matches.
        /// </summary>
        private static UIElement wastedEl;

        static void MouseEnter(object sender, MouseEventArgs e)
        {
            flag = true;

            var uie = sender as UIElement;

            if (uie != null)
            {
                wastedEl = uie;
                uie.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);

                // Cleared on each entry, so a press from an earlier visit cannot suppress this
                // hover.
                MouseHovering.SetMousePressedUntilHoverEvent(wastedEl, false);

                // DelayMs fills the milliseconds part of the TimeSpan, so the default 100 gives a
                // 0.1 s timer. Tag keeps the element so the tick can check whether it is still
                // current.
                new DispatcherTimer(new TimeSpan(0, 0, 0, 0, GetDelayMs(uie)), DispatcherPriority.Send, CheckMouseHover,
                                    System.Windows.Application.Current.Dispatcher) { Tag = uie }.Start();
            }
        }

        private static void PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press on the tracked element while hovering counts. The handler then
            // unsubscribes itself, so one press is recorded per entry.
            if (sender.Equals(wastedEl))
                if (flag)
                {
                    MouseHovering.SetMousePressedUntilHoverEvent((UIElement)sender, true);

                    wastedEl.PreviewMouseDown -= new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);
                }
        }

        static void CheckMouseHover(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            // Stopped before anything else, so each timer ticks exactly once.
            timer.Stop();
            //Check tag for nested uie's
            if (timer.Tag.Equals(wastedEl))
            {
                if (wastedEl != null)
                {
                    // Press tracking ends at the tick whether or not the event is raised.
                    wastedEl.PreviewMouseDown -= new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);

                    if (flag)
                    {
                        // Example: enter, press at 50 ms, tick at 100 ms. The marker is true, so
                        // no event is raised and the marker is reset to false for the next entry.
                        if (!MouseHovering.GetMousePressedUntilHoverEvent(wastedEl))
                        {
                            wastedEl.RaiseEvent(new RoutedEventArgs(MouseHoverEvent, wastedEl));
                        }
                        else
                        {
                            MouseHovering.SetMousePressedUntilHoverEvent(wastedEl, false);
                        }
                    }
                }
            }
        }

        static void MouseLeave(object sender, MouseEventArgs e)
        {
            // Clearing flag makes a pending tick raise nothing, and removing the handler stops
            // press tracking for this element.
            flag = false;
            sender.Cast<UIElement>().PreviewMouseDown -=
                new System.Windows.Input.MouseButtonEventHandler(PreviewMouseDown);
        }
    }
}
