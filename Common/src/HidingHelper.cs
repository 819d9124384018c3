/*
 * Attached properties that fade a FrameworkElement out or in by animating its opacity, and set its
 * real Visibility before or after the fade. Setting the attached Visibility runs
 * VisibilityChanged. For a loaded element it animates opacity through the AnimateOpacity
 * extension. For an element not yet loaded it sets Visibility at once. The other three attached
 * properties tune the show and hide path: the fade duration, a group name that delays showing, and
 * a minimum delay before showing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Common
{
    public class HidingHelper
    {
        /// <summary>
        /// Used in place of the element's own Visibility. It defaults to Visible, and each change
        /// is handled by VisibilityChanged.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.RegisterAttached("Visibility", typeof(Visibility), typeof(HidingHelper), new PropertyMetadata(Visibility.Visible, VisibilityChanged));

        /// <summary>
        /// Fade length in milliseconds, 200 by default. It is also read from a sibling in the same
        /// group and used as a delay before showing.
        /// </summary>
        public static readonly DependencyProperty AnimationDurationMsProperty =
            DependencyProperty.RegisterAttached("AnimationDurationMs", typeof(int), typeof(HidingHelper), new PropertyMetadata(200));

        /// <summary>
        /// Null by default, which turns off the group delay when the element is shown.
        /// </summary>
        public static readonly DependencyProperty VisibilityGroupProperty =
            DependencyProperty.RegisterAttached("VisibilityGroup", typeof(string), typeof(HidingHelper), new PropertyMetadata(null));

        /// <summary>
        /// Minimum delay in milliseconds before the fade in starts. The larger of this and the
        /// group delay is used.
        /// </summary>
        public static readonly DependencyProperty UnhideDelayMsProperty =
            DependencyProperty.RegisterAttached("UnhideDelayMs", typeof(int), typeof(HidingHelper), new PropertyMetadata(0));

        public static Visibility GetVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(VisibilityProperty);
        }

        public static void SetVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(VisibilityProperty, value);
        }

        public static int GetAnimationDurationMs(DependencyObject obj)
        {
            return (int)obj.GetValue(AnimationDurationMsProperty);
        }

        public static void SetAnimationDurationMs(DependencyObject obj, int value)
        {
            obj.SetValue(AnimationDurationMsProperty, value);
        }

        public static string GetVisibilityGroup(DependencyObject obj)
        {
            return (string)obj.GetValue(VisibilityGroupProperty);
        }

        public static void SetVisibilityGroup(DependencyObject obj, string value)
        {
            obj.SetValue(VisibilityGroupProperty, value);
        }

        public static int GetUnhideDelayMs(DependencyObject obj)
        {
            return (int)obj.GetValue(UnhideDelayMsProperty);
        }

        public static void SetUnhideDelayMs(DependencyObject obj, int value)
        {
            obj.SetValue(UnhideDelayMsProperty, value);
        }

        static void VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as FrameworkElement;

            if (e.NewValue == e.OldValue)
            {
                return;
            }

            // Collapsed and Hidden share this branch, and the element ends with whichever of the
            // two was requested.
            if ((Visibility)e.NewValue == Visibility.Collapsed || (Visibility)e.NewValue == Visibility.Hidden) // Hiding it
            {
                if (el.IsLoaded)
                {
                    // An element that is already fully transparent has nothing to fade, so its
                    // Visibility is set at once.
                    if (el.Opacity == 0)
                    {
                        el.Visibility = (Visibility)e.NewValue;
                    }
                    else
                    {
                        // Hide it with animation
                        el.AnimateOpacity(0, GetAnimationDurationMs(d), new ExponentialEase() { EasingMode = EasingMode.EaseIn }, FillBehavior.HoldEnd, () =>
                            {
                                // The attached Visibility is read again when the callback runs. If
                                // it was set back to Visible during the fade, the element is not
                                // collapsed.
                                if (GetVisibility(el) == (Visibility)e.NewValue)
                                {
                                    el.Visibility = (Visibility)e.NewValue;
                                }
                            }, 0);
                    }
                }
                else
                {
                    // The element is not loaded, so the requested value is applied directly
                    // without animation.
                    el.Visibility = (Visibility)e.NewValue;
                }
            }
            else if ((Visibility)e.NewValue == Visibility.Visible) // Showing it
            {
                if (el.IsLoaded)
                {
                    // We don't want other animating elements in this group to overlap
                    int extraDelay = 0;
                    // With a group set, the fade in waits for the duration of the first child of
                    // the parent Panel that has the same group, so that fades within the group do
                    // not overlap.
                    if (GetVisibilityGroup(el) != null && el.FindParent<Panel>() != null)
                    {
                        foreach (UIElement child in el.FindParent<Panel>().Children)
                        {
                            if (GetVisibilityGroup(child) == GetVisibilityGroup(el))
                            {
                                extraDelay = GetAnimationDurationMs(child);
                                break;
                            }
                        }
                    }

                    // Example: a group sibling with duration 200 and UnhideDelayMs 0 gives 200,
                    // while UnhideDelayMs 350 gives 350.
                    extraDelay = Math.Max(extraDelay, GetUnhideDelayMs(d));
                    // Opacity is set to 0 before the element becomes Visible, so it does not
                    // appear at full opacity before the fade starts.
                    el.Opacity = 0;
                    el.Visibility = Visibility.Visible;
                    el.AnimateOpacity(1, GetAnimationDurationMs(d), new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.HoldEnd, () =>
                        {
                            // As in the hide branch, Visible is assigned only if the attached
                            // value is still Visible when the callback runs.
                            if (GetVisibility(el) == Visibility.Visible)
                            {
                                el.Visibility = Visibility.Visible;
                            }
                        }, extraDelay);
                }
                else
                {
                    el.Visibility = Visibility.Visible;
                }
            }
        }

    }
}
