/*
 * Forwards one chosen event of an element to a bound command. The first non-null Command hooks the
 * element's Loaded event. On Loaded, if a command is present and Subscribed is false, Subscribed
 * is set and one handler is attached for the event named by EventType. Each handler reads Command
 * and CommandParameter when the event fires and passes them to InvokeCommand, which executes only
 * when CanExecute returns true.
 */
using System.Windows;
using System.Windows.Input;

namespace Common
{
  public class EventToCommand
  {
    #region Attached property

    public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
			"Command",
			typeof(ICommand),
			typeof(EventToCommand),
			new PropertyMetadata(null, (a, b) =>
			{
				// Only a change from null to a command hooks Loaded. Replacing one command with
				// another needs no rewiring, because the handlers read Command at the moment the
				// event fires.
				if (a is FrameworkElement el && b.OldValue == null && b.NewValue != null)
					if (!GetSubscribed(el))
						el.Loaded += El_Loaded;
			}));

		private static void El_Unloaded(object a, RoutedEventArgs b)
		{
			if (a is FrameworkElement el)
			{
				el.Unloaded -= El_Unloaded;
				el.Loaded -= El_Loaded;

				switch (GetEventType(el))
				{
					case EventToCommandEventTypes.MouseEnter:
						el.MouseEnter -= El_Event;
						break;
					case EventToCommandEventTypes.MouseLeftButtonDown:
						el.MouseLeftButtonDown -= El_Event;
						break;
					case EventToCommandEventTypes.MouseLeave:
						el.MouseLeave -= El_Event;
						break;
					case EventToCommandEventTypes.LostFocus:
						el.PreviewLostKeyboardFocus -= El_EventLF;
						break;
				}
			}
		}

		private static void El_Loaded(object a, RoutedEventArgs b)
		{
			// Loaded can be raised more than once, and the Subscribed flag keeps the event handler
			// from being attached again. If Command is still null here, nothing is attached and
			// Subscribed stays false.
			if (a is FrameworkElement el && GetCommand(el) != null && !GetSubscribed(el))
			{
				SetSubscribed(el, true);

				// EventType is read only at this point, so it has to be set before the first
				// Loaded; later changes do not move the handler.
				switch (GetEventType(el))
				{
					case EventToCommandEventTypes.MouseEnter:
						el.MouseEnter += El_Event;
						break;
					case EventToCommandEventTypes.MouseLeftButtonDown:
						// MouseLeftButtonDown bubbles, so presses on child elements also run the
						// command. MouseEnter and MouseLeave are direct events raised on this
						// element alone.
						el.MouseLeftButtonDown += El_Event;
						break;
					case EventToCommandEventTypes.MouseLeave:
						el.MouseLeave += El_Event;
						break;
					case EventToCommandEventTypes.LostFocus:
						// The preview lost-focus event tunnels through ancestors, so the command
						// also runs when a focused descendant of this element loses keyboard
						// focus.
						el.PreviewLostKeyboardFocus += El_EventLF;
						break;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void El_EventLF(object a, KeyboardFocusChangedEventArgs b)
		{
			// The sender is the element the handler was attached to, so the cast yields that
			// element and its attached values.
			InvokeCommand(GetCommand(a as UIElement), GetCommandParameter(a as UIElement));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void El_Event(object a, MouseEventArgs b)
		{
			InvokeCommand(GetCommand(a as UIElement), GetCommandParameter(a as UIElement));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void InvokeCommand(ICommand command, object parameter)
		{
			if (command.CanExecute(parameter))
				command.Execute(parameter);
		}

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

    #region Attached property event types

    /// <summary>
    /// Defaults to MouseEnter when EventType is never set.
    /// </summary>
    public static readonly DependencyProperty EventTypeProperty = DependencyProperty.RegisterAttached(
			"EventType",
			typeof(EventToCommandEventTypes),
			typeof(EventToCommand),
			new PropertyMetadata(EventToCommandEventTypes.MouseEnter));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static EventToCommandEventTypes GetEventType(DependencyObject obj)
		{
			return (EventToCommandEventTypes)obj.GetValue(EventTypeProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetEventType(DependencyObject obj, EventToCommandEventTypes value)
		{
			obj.SetValue(EventTypeProperty, value);
		}

    #endregion

    #region Attached property command parameter

    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
			"CommandParameter",
			typeof(object),
			typeof(EventToCommand),
			new PropertyMetadata(null));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static object GetCommandParameter(DependencyObject obj)
		{
			return obj.GetValue(CommandParameterProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetCommandParameter(DependencyObject obj, object value)
		{
			obj.SetValue(CommandParameterProperty, value);
		}

    #endregion

    #region Attached readonly property subscribed

    /// <summary>
    /// Set to true only by El_Loaded in this class. Setting it from outside before the first Loaded
    /// stops the handler from being attached.
    /// </summary>
    public static readonly DependencyProperty SubscribedProperty = DependencyProperty.RegisterAttached(
			"Subscribed",
			typeof(bool),
			typeof(EventToCommand),
			new PropertyMetadata(false));

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetSubscribed(DependencyObject obj)
		{
			return (bool)obj.GetValue(SubscribedProperty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetSubscribed(DependencyObject obj, bool value)
		{
			obj.SetValue(SubscribedProperty, value);
		}

    #endregion
  }
}
