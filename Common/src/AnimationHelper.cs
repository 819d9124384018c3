/*
 * Supplies WPF attached properties for animations. A Guid tag can be stored on any dependency
 * object, and a chaining extension stamps it onto an AnimationTimeline. A flag makes a
 * FrameworkElement call AnimateOpacity(1, 150) each time it raises Loaded.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Common
{
  public static class AnimationHelper
  {
    #region Attached properties

    public static readonly DependencyProperty GuidProperty = DependencyProperty.RegisterAttached(
			"Guid",
			typeof(Guid),
			typeof(AnimationHelper),
			new PropertyMetadata(Guid.Empty));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Guid GetGuid(DependencyObject obj)
		{
			return (Guid)obj.GetValue(GuidProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetGuid(DependencyObject obj, Guid value)
		{
			obj.SetValue(GuidProperty, value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static T WithSessionId<T>(this T anim, Guid sessionId) where T : AnimationTimeline
		{
			// An AnimationTimeline is itself a DependencyObject, so the Guid is stored on the
			// timeline. Returning the same instance with its concrete type lets the call sit
			// inside an expression such as new DoubleAnimation(...).WithSessionId(id).
			SetGuid(anim, sessionId);
			return anim;
		}

    #endregion

    #region Animate opacity on load

    public static readonly DependencyProperty AnimateOpacityOnLoadedProperty = DependencyProperty.RegisterAttached(
			"AnimateOpacityOnLoaded",
			typeof(bool),
			typeof(AnimationHelper),
			new PropertyMetadata(false, (a, b) =>
			{
				// Only a change to true attaches a Loaded handler, and targets that are not
				// FrameworkElements are ignored. true.Equals compares the boxed NewValue without a
				// cast.
				if (a is FrameworkElement el && true.Equals(b.NewValue))
					el.Loaded += (s, e1) => el.AnimateOpacity(1, 150);
			}));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetAnimateOpacityOnLoaded(DependencyObject obj)
		{
			return (bool)obj.GetValue(AnimateOpacityOnLoadedProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetAnimateOpacityOnLoaded(DependencyObject obj, bool value)
		{
			obj.SetValue(AnimateOpacityOnLoadedProperty, value);
		}

    #endregion
  }
}
