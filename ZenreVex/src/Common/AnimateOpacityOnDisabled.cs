/*
 * Attached boolean for UIElements. Once set to true, it subscribes to IsEnabledChanged and fades
 * the element's opacity toward 0.3 when it is disabled and back to 1 when it is re-enabled. Both
 * calls use the AnimateOpacity extension with a duration argument of 300 and an exponential
 * ease-in-out.
 */
using Common;
using System.Windows;
using System.Windows.Media.Animation;

namespace ZenreVex.Common
{
    public class AnimateOpacityOnDisabled
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool),
                typeof(AnimateOpacityOnDisabled),
                new PropertyMetadata(false, OnEnable));

        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        private static void OnEnable(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true subscribes. The current enabled state is not applied here, so
            // an element that starts disabled keeps its opacity until IsEnabledChanged first
            // fires.
            if ((bool)e.NewValue == true)
                (d as UIElement).IsEnabledChanged += CheckBeforeAnimate;
        }

        private static void CheckBeforeAnimate(object s, DependencyPropertyChangedEventArgs args)
        {
            // For IsEnabledChanged, NewValue is the new IsEnabled value: false dims the element,
            // true restores it.
            if ((bool)args.NewValue == false)
            {
                s.Cast<UIElement>().AnimateOpacity(0.3, 300, new ExponentialEase() { EasingMode = EasingMode.EaseInOut });
            }
            else
            {
                s.Cast<UIElement>().AnimateOpacity(1, 300, new ExponentialEase() { EasingMode = EasingMode.EaseInOut });
            }
        }
    }
}
