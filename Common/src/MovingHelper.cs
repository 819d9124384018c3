/*
 * Lets an element be dragged with the left or right mouse button through attached properties.
 * Setting Enabled to true hooks the element's Loaded event, and that handler subscribes the down,
 * move and up handlers that the button and preview flags select. A press that passes the Enabled
 * and Condition checks starts a drag. Each later move computes the offset from the previous
 * pointer position and shifts the Grid margin, the Canvas coordinates or the Window position by
 * that amount. Release ends the drag and raises one Moved event with the gathered delta, unless
 * Moved was already raised on every move. The drag state lives in static fields shared by every
 * element that uses this class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;


namespace Common
{
    public static class MovingHelper
    {
        /// <summary>
        /// Chooses what MouseMove changes: Grid changes Margin, Canvas changes Canvas.Left and
        /// Canvas.Top, and Desktop changes the Window's Left and Top.
        /// </summary>
        public enum ContainerTypes { Grid, Canvas, Desktop };

        public class MovedEventArgs : RoutedEventArgs
        {
            /// <summary>
            /// When raised on every move this is the offset of that one step; when raised at
            /// release it is the total built up since the press.
            /// </summary>
            public Point Delta;
        }

        /// <summary>
        /// Direct routing means the event is raised only on the dragged element itself, so handlers
        /// must be added to that element through AddMovedHandler.
        /// </summary>
        public static readonly RoutedEvent MovedEvent = EventManager.RegisterRoutedEvent(
                "Moved", RoutingStrategy.Direct, typeof(MovedEventHandler), typeof(UIElement));


        /// <summary>
        /// Only a change to true does anything, and the button and preview flags are read when the
        /// element's Loaded fires, so they must be set before the element loads.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(UIElement), new UIPropertyMetadata(false, OnEnabledChanged));
        public static readonly DependencyProperty MoveByLeftMouseProperty =
            DependencyProperty.RegisterAttached("MoveByLeftMouse", typeof(bool), typeof(UIElement), new PropertyMetadata(false));
        public static readonly DependencyProperty MoveByRightMouseProperty =
            DependencyProperty.RegisterAttached("MoveByRightMouse", typeof(bool), typeof(UIElement), new PropertyMetadata(false));
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.RegisterAttached("ContainerType", typeof(ContainerTypes), typeof(UIElement), new UIPropertyMetadata(ContainerTypes.Grid));
        public static readonly DependencyProperty AllowCaptureMouseProperty =
            DependencyProperty.RegisterAttached("AllowCaptureMouse", typeof(bool), typeof(UIElement), new UIPropertyMetadata(true));
        public static readonly DependencyProperty MarginRestrictionProperty =
            DependencyProperty.RegisterAttached("MarginRestriction", typeof(MarginRestrictionTypes), typeof(UIElement), new PropertyMetadata(MarginRestrictionTypes.None));
        /// <summary>
        /// When true, the button's preview events are used instead of the bubbling ones, so the
        /// press is seen before child elements can handle it.
        /// </summary>
        public static readonly DependencyProperty SubsribeOnPreviewEventsProperty =
                    DependencyProperty.RegisterAttached("SubsribeOnPreviewEvents", typeof(bool), typeof(UIElement), new PropertyMetadata(false));
        /// <summary>
        /// When true, Moved is raised on each move with that step's delta and not at release; when
        /// false, it is raised once at release.
        /// </summary>
        public static readonly DependencyProperty PublishBoolEventContinuoslyProperty =
                   DependencyProperty.RegisterAttached("PublishBoolEventContinuosly", typeof(bool), typeof(UIElement), new PropertyMetadata(false));
        /// <summary>
        /// Evaluated at each press; a null value lets every press start a drag.
        /// </summary>
        public static readonly DependencyProperty ConditionProperty =
                  DependencyProperty.RegisterAttached("Condition", typeof(Func<bool>), typeof(UIElement), new PropertyMetadata(null));

        public delegate void MovedEventHandler(object sender, MovedEventArgs args);


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddMovedHandler(DependencyObject d, MovedEventHandler handler)
        {
            // Objects that are not UIElements are ignored, so no handler is added.
            var uie = d as UIElement;
            if(uie != null)
            {
                uie.AddHandler(MovedEvent, handler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveMovedHandler(DependencyObject d, MovedEventHandler handler)
        {
            var uie = d as UIElement;
            if(uie != null)
            {
                uie.RemoveHandler(MovedEvent, handler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetMoveByLeftMouse(DependencyObject obj)
        {
            return (bool)obj.GetValue(MoveByLeftMouseProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMoveByLeftMouse(DependencyObject obj, bool value)
        {
            obj.SetValue(MoveByLeftMouseProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetMoveByRightMouse(DependencyObject obj)
        {
            return (bool)obj.GetValue(MoveByRightMouseProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMoveByRightMouse(DependencyObject obj, bool value)
        {
            obj.SetValue(MoveByRightMouseProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContainerTypes GetContainerType(DependencyObject obj)
        {
            return (ContainerTypes)obj.GetValue(ContainerTypeProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetContainerType(DependencyObject obj, ContainerTypes value)
        {
            obj.SetValue(ContainerTypeProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetAllowCaptureMouse(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowCaptureMouseProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAllowCaptureMouse(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowCaptureMouseProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MarginRestrictionTypes GetMarginRestriction(DependencyObject obj)
        {
            return (MarginRestrictionTypes)obj.GetValue(MarginRestrictionProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMarginRestriction(DependencyObject obj, MarginRestrictionTypes value)
        {
            obj.SetValue(MarginRestrictionProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetSubsribeOnPreviewEvents(DependencyObject obj)
        {
            return (bool)obj.GetValue(SubsribeOnPreviewEventsProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSubsribeOnPreviewEvents(DependencyObject obj, bool value)
        {
            obj.SetValue(SubsribeOnPreviewEventsProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetPublishBoolEventContinuosly(DependencyObject obj)
        {
            return (bool)obj.GetValue(PublishBoolEventContinuoslyProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPublishBoolEventContinuosly(DependencyObject obj, bool value)
        {
            obj.SetValue(PublishBoolEventContinuoslyProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Func<bool> GetCondition(DependencyObject obj)
        {
            return (Func<bool>)obj.GetValue(ConditionProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCondition(DependencyObject obj, Func<bool> value)
        {
            obj.SetValue(ConditionProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnEnabledChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // The cast requires a FrameworkElement, since the Loaded event is used.
            var el = (FrameworkElement)a;
            if((bool)b.NewValue)
            {
                // Subscribing is deferred to Loaded, and this lambda runs again each time Loaded
                // is raised.
                el.Loaded += (s, e1) =>
                    {
                        if(GetSubsribeOnPreviewEvents(el))
                        {
                            // In preview mode the right button wins; left-button preview handlers
                            // are added only when MoveByRightMouse is false.
                            if(GetMoveByRightMouse(el))
                            {
                                el.PreviewMouseRightButtonDown += MouseDown;
                                el.PreviewMouseRightButtonUp += MouseUp;
                                el.PreviewMouseMove += MouseMove;
                            }
                            else if(GetMoveByLeftMouse(el))
                            {
                                el.PreviewMouseLeftButtonDown += MouseDown;
                                el.PreviewMouseLeftButtonUp += MouseUp;
                                el.PreviewMouseMove += MouseMove;
                            }
                        }
                        else
                        {
                            // Without preview only the right button is handled here; left-button
                            // handlers are added by the block below.
                            if(GetMoveByRightMouse(el))
                            {
                                el.MouseRightButtonDown += MouseDown;
                                el.MouseRightButtonUp += MouseUp;
                                el.MouseMove += MouseMove;
                            }
                        }

                        // This block runs whatever the preview flag is, so bubbling left-button
                        // handlers are added whenever MoveByLeftMouse is set. MouseMove is skipped
                        // only when MoveByRightMouse is set, because both right-button branches
                        // already subscribe a move handler.
                        if(GetMoveByLeftMouse(el))
                        {
                            el.MouseLeftButtonDown += MouseDown;
                            el.MouseLeftButtonUp += MouseUp;
                            if(!GetMoveByRightMouse(el))
                            {
                                el.MouseMove += MouseMove;
                            }
                        }
                    };
            }
        }

        /// <summary>
        /// These fields are static, so all moved elements share a single drag state.
        /// </summary>
        private static bool _isPressed = false;
        /// <summary>
        /// Sum of the step deltas since the press; MouseDown resets it to (0,0), and MouseUp raises
        /// it as Moved.Delta.
        /// </summary>
        private static Point _lastMouseDeltaPosition;
        /// <summary>
        /// Holds the pointer position from the press and, after that, from the most recent move.
        /// </summary>
        private static Point _pressedMousePosition;
        /// <summary>
        /// Becomes true once a move has shifted the element, which lets MouseUp tell a drag from a
        /// plain click.
        /// </summary>
        private static bool _isGoingToShiftElement = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void MouseDown(object sender, MouseButtonEventArgs e)
        {
            var el = sender as UIElement;
            // When Condition is not null it is called twice here, and the press is ignored if it
            // returns false.
            if(el != null && GetEnabled(el) && (GetCondition(el) == null || GetCondition(el)()))
            {
                if(GetAllowCaptureMouse(el))
                {
                    // Capturing keeps move and release events coming to this element even after
                    // the pointer leaves it.
                    el.CaptureMouse();
                }
                _pressedMousePosition = MousePositionProvider.GetMousePositionOnScreen();
                _lastMouseDeltaPosition = new Point(0, 0);
                _isPressed = true;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void MouseMove(object sender, MouseEventArgs e)
        {
            var pos = MousePositionProvider.GetMousePositionOnScreen();
            var d = (DependencyObject)sender;
            // _isPressed is set only by an accepted press, and the button-state test stops
            // shifting once the flagged button is no longer down.
            if(((GetMoveByLeftMouse(d) && Mouse.LeftButton == MouseButtonState.Pressed) || 
                (GetMoveByRightMouse(d) && Mouse.RightButton == MouseButtonState.Pressed)) && _isPressed)
            {
                _isGoingToShiftElement = true;
                // The delta is measured from the previous move, not from the press. For example, a
                // press at (100,100) followed by a move to (105,103) gives (5,3), and a next move
                // to (110,103) gives (5,0).
                var deltaX = pos.X - _pressedMousePosition.X;
                var deltaY = pos.Y - _pressedMousePosition.Y;

                var el = (FrameworkElement)sender;
                switch(GetContainerType(el))
                {
                    case ContainerTypes.Grid:
                        el.Margin = el.Margin.Shift(deltaX, deltaY, 0, 0);
                        break;
                    case ContainerTypes.Canvas:
                        // The element must have Canvas.Left and Canvas.Top set; their unset value
                        // is NaN, and NaN plus any delta stays NaN.
                        Canvas.SetLeft(el, Canvas.GetLeft(el) + deltaX);
                        Canvas.SetTop(el, Canvas.GetTop(el) + deltaY);
                        break;
                    // The Desktop case requires the element to be a Window, because the as-cast
                    // yields null otherwise.
                    case ContainerTypes.Desktop:
                        (el as Window).Left += deltaX;
                        (el as Window).Top += deltaY;
                        break;
                }

                _lastMouseDeltaPosition = _lastMouseDeltaPosition.Shift(deltaX, deltaY);
                // The restriction runs after every step for every container type, but it only
                // examines Margin.
                SetMarginRestriction(el);
                if(GetPublishBoolEventContinuosly(d))
                {
                    el.RaiseEvent(new MovedEventArgs { Delta = new Point(deltaX, deltaY), RoutedEvent = MovedEvent });
                }
            }
            // This update runs on every move, dragging or not, so the next delta is a single step;
            // MouseDown overwrites it at the next press.
            _pressedMousePosition = pos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void MouseUp(object sender, MouseButtonEventArgs e)
        {
            var el = sender as FrameworkElement;
            if(GetAllowCaptureMouse(el))
            {
                el.ReleaseMouseCapture();
            }
            // The drag ends here even if no move shifted the element.
            _isPressed = false;
            // Only a real drag raises Moved at release; a press and release without movement
            // raises nothing.
            if(_isGoingToShiftElement)
            {
                _isGoingToShiftElement = false;
                if(!GetPublishBoolEventContinuosly(el))
                {
                    el.RaiseEvent(new MovedEventArgs { Delta = _lastMouseDeltaPosition, RoutedEvent = MovedEvent });
                }
                // Only a drag marks the release as handled, so a plain click still reaches other
                // handlers.
                e.Handled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SetMarginRestriction(FrameworkElement el)
        {
            // No case handles any value other than None and LeftTop, so such values leave the
            // margin unchanged.
            MarginRestrictionTypes restrType = GetMarginRestriction(el);
            switch(restrType)
            {
                case MarginRestrictionTypes.None:
                    return;
                case MarginRestrictionTypes.LeftTop:

                    // A negative edge is shifted by its own negation; for example, a left margin
                    // of -7 gets ShiftMargin(7, 0).
                    if(el.Margin.Left < 0)
                    {
                        el.ShiftMargin(-el.Margin.Left, 0);
                    }
                    if(el.Margin.Top < 0)
                    {
                        el.ShiftMargin(0, -el.Margin.Top);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the window so calls can be chained. Because handlers are attached on Loaded,
        /// this must be called before the window loads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToMoveWindowByLeftMouse<T>(this T wnd, bool value = true) where T : Window
        {
            if(value)
            {
                MovingHelper.SetEnabled(wnd, true);
                MovingHelper.SetMoveByLeftMouse(wnd, true);
                MovingHelper.SetContainerType(wnd, MovingHelper.ContainerTypes.Desktop);
            }
            else
            {
                // Passing false only clears the left-button flag; Enabled and ContainerType keep
                // their values.
                MovingHelper.SetMoveByLeftMouse(wnd, false);
            }
            return wnd;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ToMoveByRightMouse<T>(this T wnd, bool condition = true) where T : Window
        {
            // A false condition changes nothing and leaves any existing flags as they were.
            if(condition)
            {
                if(!MovingHelper.GetEnabled(wnd))
                {
                    MovingHelper.SetEnabled(wnd, true);
                }
                // MoveByLeftMouse is not cleared here, so a window given both helpers keeps both
                // flags; in preview mode only the right-button preview handlers are then attached.
                MovingHelper.SetMoveByRightMouse(wnd, true);
                MovingHelper.SetContainerType(wnd, MovingHelper.ContainerTypes.Desktop);
            }
            return wnd;
        }
    }
}
