using System;
using System.Windows;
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
    }
}
