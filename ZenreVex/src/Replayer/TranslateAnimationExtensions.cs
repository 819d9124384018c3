using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Common;

namespace ZenreVex.Replayer
{
	/// <summary>
	/// Slides an element of the replayer (a board card) from one offset to another while fading it.
	/// </summary>
	public static class TranslateAnimationExtensions
	{
		/// <summary>
		/// Moves the element by a translate transform from (fromX, fromY) to (toX, toY) and fades it
		/// to opacityTo, starting after offset ms; onCompleted runs when the move ends.
		/// </summary>
		public static void AnimateTranslate(this UIElement element, double fromX, double fromY, double toX, double toY, EasingMode easeX, EasingMode easeY,
			double opacityTo, Action onCompleted = null, int duration = 500, int offset = 0)
		{
			var transform = new TranslateTransform(fromX, fromY);
			element.RenderTransform = transform;

			var animX = new DoubleAnimation(toX, TimeSpan.FromMilliseconds(duration))
			{
				EasingFunction = new ExponentialEase { EasingMode = easeX },
				BeginTime = TimeSpan.FromMilliseconds(offset)
			};
			var animY = new DoubleAnimation(toY, TimeSpan.FromMilliseconds(duration))
			{
				EasingFunction = new ExponentialEase { EasingMode = easeY },
				BeginTime = TimeSpan.FromMilliseconds(offset)
			};
			if (onCompleted != null)
				animX.Completed += (s, e) => onCompleted();

			transform.BeginAnimation(TranslateTransform.XProperty, animX);
			transform.BeginAnimation(TranslateTransform.YProperty, animY);
			element.AnimateOpacity(opacityTo, duration, null, FillBehavior.HoldEnd, null, offset);
		}
	}
}
