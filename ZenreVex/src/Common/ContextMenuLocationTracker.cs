/*
 * Records where the mouse was when a context menu opened, so that later code can read that point
 * back from the menu. Setting the attached Enable property to true on a ContextMenu subscribes a
 * handler to the menu's Opened event, and setting it to false removes that handler. When the menu
 * opens, the handler reads the mouse position relative to the menu's placement target, adjusts it
 * when that target is a ScrollViewer, and stores it in the attached OpenLocationPoint property on
 * the menu itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class ContextMenuLocationTracker
    {
        /// <summary>
        /// Defaults to false, so no handler is attached until Enable is set to true;
        /// OnEnableChanged runs when the value changes.
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(ContextMenuLocationTracker),
                                                new PropertyMetadata(false, OnEnableChanged));

        /// <summary>
        /// Holds (0,0) until the menu has opened at least once while tracking is enabled.
        /// </summary>
        public static readonly DependencyProperty OpenLocationPointProperty =
            DependencyProperty.RegisterAttached("OpenLocationPoint", typeof(Point), typeof(ContextMenuLocationTracker),
                                                new PropertyMetadata(default(Point)));

        #region Properties

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point GetOpenLocationPoint(DependencyObject obj)
        {
            return (Point)obj.GetValue(OpenLocationPointProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetOpenLocationPoint(DependencyObject obj, Point value)
        {
            obj.SetValue(OpenLocationPointProperty, value);
        }

        #endregion

        #region Event handlers

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContextMenu menu = d as ContextMenu;

            // Enable set on anything that is not a ContextMenu is stored but does nothing.
            if (menu == null)
                return;
            if (!(e.NewValue is bool))
                return;

            if ((bool)e.NewValue)
            {
                menu.Opened += OnContextMenuOpened;
            }
            else
            {
                menu.Opened -= OnContextMenuOpened;
            }
        }


        /// <summary>
        /// The opened event handler of context menu.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void OnContextMenuOpened(object sender, RoutedEventArgs e)
        {
            // Opened is a routed event, so this skips events that reached this handler from some
            // other element and records only this menu's own open.
            if (sender != e.OriginalSource)
                return;

            ContextMenu menu = e.OriginalSource as ContextMenu;

            if (menu == null)
                return;

            Point location = Mouse.GetPosition(menu.PlacementTarget);

            ScrollViewer scrollViewer = menu.PlacementTarget as ScrollViewer;
            if (scrollViewer != null)
            {
                // For a ScrollViewer target, the point is passed through Shift with the target's
                // current horizontal content offset and vertical offset.
                location = location.Shift(scrollViewer.ContentHorizontalOffset, scrollViewer.VerticalOffset);
            }

            // The point is stored on the menu, not on the target, so it is read back with
            // GetOpenLocationPoint(menu).
            SetOpenLocationPoint(menu, location);
        }

        #endregion
    }
}
