/*
 * Runs a bound command when an element is double-clicked with the left button. Setting Command or
 * DoubleClickObserver switches the Enabled property, and Enabled's callback attaches or detaches
 * one PreviewMouseLeftButtonDown handler. On the second press of a click sequence the handler
 * executes Command with CommandParameter, then notifies the observer, then marks the event
 * handled.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Common
{
  public class DoubleClickHelper
  {
    #region Attached command

    public static readonly DependencyProperty CommandProperty =
			DependencyProperty.RegisterAttached("Command",
				typeof(ICommand),
				typeof(DoubleClickHelper),
				new PropertyMetadata(null, (a, b) =>
				{
					// Clearing the command disables the handler even if an observer is still set.
					// A non-null command sets Enabled only when it is false, and WPF raises
					// Enabled's callback only when its value actually changes.
					if (b.NewValue == null)
						SetEnabled(a, false);
					else if (!GetEnabled(a))
						SetEnabled(a, true);
				}));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ICommand GetCommand(DependencyObject obj)
		{
			return (ICommand)obj.GetValue(CommandProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetCommand(DependencyObject obj, ICommand value)
		{
			obj.SetValue(CommandProperty, value);
		}

    #endregion

    #region Attached command parameter

    public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter",
				typeof(Object),
				typeof(DoubleClickHelper),
				new PropertyMetadata());

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Object GetCommandParameter(DependencyObject obj)
		{
			return obj.GetValue(CommandParameterProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetCommandParameter(DependencyObject obj, Object value)
		{
			obj.SetValue(CommandParameterProperty, value);
		}

    #endregion

    #region Enabled controller

    public static readonly DependencyProperty EnabledProperty =
			DependencyProperty.RegisterAttached("Enabled",
				typeof(bool),
				typeof(DoubleClickHelper),
				new PropertyMetadata(false, (a, b) =>
				{
					// Switching Enabled to true adds the handler and switching it to false removes
					// it, so a double-click runs the command once.
					if (a is FrameworkElement el)
					{
						// Unsubscribing first does nothing when no handler is attached, and it
						// keeps a single subscription across repeated true values.
						el.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
						if ((bool)b.NewValue)
							el.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
					}
				}));

		private static void OnPreviewMouseLeftButtonDown(object s, MouseButtonEventArgs e1)
		{
			var el = (DependencyObject)s;
			var command = GetCommand(el);

			// ClickCount is 2 only for the second press of a sequence, and a third quick press
			// reports 3 and is ignored. With an observer but no command nothing runs. CanExecute
			// is not consulted here, unlike in EventToCommand.
			if (command != null && e1.ClickCount == 2)
			{
				command.Execute(GetCommandParameter(el));
				// The observer is notified after Execute returns.
				GetDoubleClickObserver(el)?.OnDoubleClick();
				// Handling the tunneling preview event makes the paired bubbling
				// MouseLeftButtonDown arrive already handled, so ordinary handlers on this element
				// and its children do not react to the second press.
				e1.Handled = true;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(EnabledProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(EnabledProperty, value);
		}

	#endregion

		#region Attached listener

		public static readonly DependencyProperty DoubleClickObserverProperty =
			DependencyProperty.RegisterAttached(
				name: "DoubleClickObserver",
				propertyType: typeof(IDoubleClickObserver),
				ownerType: typeof(DoubleClickHelper),
				defaultMetadata: new PropertyMetadata(
					defaultValue: null, 
					propertyChangedCallback: (a, b) =>
						{
							// Mirrors the Command callback: setting the observer to null disables
							// the handler even when a command remains set.
							if (b.NewValue == null)
								SetEnabled(a, false);
							else if (GetEnabled(a) == false)
								SetEnabled(a, true);
						}));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IDoubleClickObserver GetDoubleClickObserver(DependencyObject obj)
		{
			return (IDoubleClickObserver)obj.GetValue(DoubleClickObserverProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetDoubleClickObserver(DependencyObject obj, IDoubleClickObserver value)
		{
			obj.SetValue(DoubleClickObserverProperty, value);
		}

		#endregion
	}
}
