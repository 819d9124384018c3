/*
 * Shows a view model in a modal, top-most window and returns its result. ShowOkCancelDialog wraps
 * the view in the OK/Cancel frame and calls ShowDialog. ShowDialog builds the window and ties the
 * view model's success and cancel events to an attached flag on that window. It then blocks until
 * the window closes and reads the flag back.
 */
using ZenreVex.Common;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
	public class DialogService
	{
		/// <summary>
		/// Outcome flag stored on the dialog window; it reads null until a handler sets it.
		/// </summary>
		public static readonly DependencyProperty DialogResultProperty = DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogService), new PropertyMetadata((PropertyChangedCallback)null));

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool? GetDialogResult(DependencyObject obj)
		{
			return (bool?)obj.GetValue(DialogResultProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDialogResult(DependencyObject obj, bool? value)
		{
			obj.SetValue(DialogResultProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T ShowOkCancelDialog<T>(global::Common.ViewModelBase<T> vm, FrameworkElement view = null, Action<Window> applyWndStyle = null) where T : class
		{
			OkCancelDialogViewModel<T> viewModel = new OkCancelDialogViewModel<T>(vm, null);
			FrameworkElement obj = view;
			if (null == obj)
			{
				obj = new ContentControl()
				{
					Content = vm
				};
			}
			return ShowDialog<T>(viewModel, new OkCancelDialogView(obj), applyWndStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T ShowDialog<T>(global::Common.IDialogViewModel<T> viewModel, FrameworkElement view, Action<Window> applyWndStyle = null) where T : class
		{
			// A null view is filled in only for an OkCancelDialogViewModel, with that view model
			// itself as the content.
			if (view == null && viewModel is OkCancelDialogViewModel<T>)
			{
				view = new OkCancelDialogView(new ContentControl
				{
					Content = viewModel
				});
			}
			if (view.DataContext == null)
			{
				view.DataContext = viewModel;
			}
			Window wnd = global::Common.MovingHelper.ToMoveWindowByLeftMouse<Window>(global::Common.WindowPositionHelper.SetOpenInCenterMouse<Window>(new Window
			{
				Content = view,
				Style = (Style)Application.Current.FindResource("WindowDialogStyle"),
				ShowInTaskbar = false,
				Topmost = true
			}), true);
			if (applyWndStyle != null)
			{
				applyWndStyle(wnd);
			}
			// Each handler sets the flag before Close, because the flag is read only after
			// ShowDialog returns.
			viewModel.DialogCanceled += () =>
			{
				SetDialogResult(wnd, false);
				wnd.Close();
			};
			viewModel.DialogSuccess += () =>
			{
				SetDialogResult(wnd, true);
				wnd.Close();
			};
			wnd.ShowDialog();
			bool? result = GetDialogResult(wnd);
			// Success returns viewModel.DialogResult. Cancel (false) or any other close (null)
			// returns default(T), which is null for a class.
			if (result.HasValue && result == true)
			{
				return viewModel.DialogResult;
			}
			return default(T);
		}
	}
}
