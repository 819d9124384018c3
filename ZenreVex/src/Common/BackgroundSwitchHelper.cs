/*
 * Gives an element a hover background. SecondaryBackground is animated in on MouseEnter, and
 * InitialBackground is animated back on MouseLeave, each through the AnimateBackground extension
 * with a duration argument of 300. Setting SecondaryBackground subscribes the two mouse handlers.
 * InitialBackground has no callback and is read only when the mouse leaves, so it should hold the
 * element's resting brush and can be set before or after the other.
 */
using Common;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.Common
{
    public class BackgroundSwitchHelper
    {
        /// <summary>
        /// Plain stored value with no change callback. If it is left unset, null is what gets
        /// passed to AnimateBackground on leave.
        /// </summary>
        public static readonly DependencyProperty InitialBackgroundProperty =
         DependencyProperty.RegisterAttached("InitialBackground",
                                             typeof(Brush),
                                             typeof(BackgroundSwitchHelper),
                                             new PropertyMetadata(null));
        public static readonly DependencyProperty SecondaryBackgroundProperty =
              DependencyProperty.RegisterAttached("SecondaryBackground",
                                                  typeof(Brush),
                                                  typeof(BackgroundSwitchHelper),
                                                  new PropertyMetadata(null, OnSecondaryBackgroundSet));
        public static Brush GetInitialBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(InitialBackgroundProperty);
        }

        public static void SetInitialBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(InitialBackgroundProperty, value);
        }

        public static Brush GetSecondaryBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SecondaryBackgroundProperty);
        }

        public static void SetSecondaryBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(SecondaryBackgroundProperty, value);
        }

        /// <summary>
        /// Runs on every change of SecondaryBackground. The handlers are static and look the
        /// brushes up at event time, so later changes to either brush take effect on the next enter
        /// or leave.
        /// </summary>
        private static void OnSecondaryBackgroundSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FrameworkElement).MouseEnter += EnableSecondaryBackground;
            (d as FrameworkElement).MouseLeave += EnableInitialBackground;
        }

        private static void EnableInitialBackground(object a, System.Windows.Input.MouseEventArgs b)
        {
            // The brush is read from the sender when the event fires, so one pair of static
            // handlers serves every element that uses this helper.
            a.Cast<UIElement>().AnimateBackground(GetInitialBackground(a as UIElement), 300);
        }

        private static void EnableSecondaryBackground(object a, System.Windows.Input.MouseEventArgs b)
        {
            a.Cast<UIElement>().AnimateBackground(GetSecondaryBackground(a as UIElement), 300);
        }
    }
}
