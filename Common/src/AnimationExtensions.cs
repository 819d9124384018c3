using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Common
{
    public static class AnimationExtensions
    {
        /// <summary>
        /// Fades the element from its current opacity to the given one, starting after delayMs.
        /// </summary>
        public static void AnimateOpacity(this UIElement element, double to, int durationMs, IEasingFunction easing = null,
            FillBehavior fillBehavior = FillBehavior.HoldEnd, Action onCompleted = null, int delayMs = 0)
        {
            var animation = new DoubleAnimation(to, TimeSpan.FromMilliseconds(durationMs))
            {
                EasingFunction = easing,
                FillBehavior = fillBehavior,
                BeginTime = TimeSpan.FromMilliseconds(delayMs)
            };
            if (onCompleted != null) animation.Completed += (s, e) => onCompleted();
            element.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public static void AnimateOpacity(this UIElement element, int durationMs, double from, double to, IEasingFunction easing,
            FillBehavior fillBehavior)
        {
            var animation = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(durationMs))
            {
                EasingFunction = easing,
                FillBehavior = fillBehavior
            };
            element.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        /// <summary>
        /// Runs the timeline on the property; onCompleted runs when it ends. The animation starts
        /// on the next dispatcher turn, so the caller may still subscribe to the returned
        /// timeline's Completed.
        /// </summary>
        public static void Animate(this FrameworkElement element, DependencyProperty property, AnimationTimeline timeline,
            Action onCompleted)
        {
            if (onCompleted != null) timeline.Completed += (s, e) => onCompleted();
            element.Dispatcher.BeginInvoke(new Action(() => element.BeginAnimation(property, timeline)));
        }

        /// <summary>
        /// Fades the background of a control, panel or border to the given brush; brushes that are
        /// not both solid colours are swapped at once.
        /// </summary>
        public static void AnimateBackground(this UIElement element, Brush to, int durationMs)
        {
            DependencyProperty property = element is Control ? Control.BackgroundProperty
                : element is Panel ? Panel.BackgroundProperty
                : element is Border ? Border.BackgroundProperty
                : null;
            if (property == null) return;

            if (element.GetValue(property) is SolidColorBrush from && to is SolidColorBrush toSolid)
            {
                var brush = new SolidColorBrush(from.Color);
                element.SetValue(property, brush);
                brush.BeginAnimation(SolidColorBrush.ColorProperty, new ColorAnimation(toSolid.Color, TimeSpan.FromMilliseconds(durationMs)));
            }
            else
            {
                element.SetValue(property, to);
            }
        }
    }
}
