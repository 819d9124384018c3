using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Common
{
    public class ListBoxItemHelper
    {
        public static readonly DependencyProperty ItemFocusedObserverProperty =
            DependencyProperty.RegisterAttached("ItemFocusedObserver", typeof(IItemFocusedObserver), typeof(ListBoxItemHelper), new PropertyMetadata(null, ItemFocusedObserverChanged));

        public static IItemFocusedObserver GetItemFocusedObserver(DependencyObject obj)
        {
            return (IItemFocusedObserver)obj.GetValue(ItemFocusedObserverProperty);
        }

        public static void SetItemFocusedObserver(DependencyObject obj, IItemFocusedObserver value)
        {
            obj.SetValue(ItemFocusedObserverProperty, value);
        }

        /// <summary>
        /// At most one GotFocus handler is attached, and none while the observer is null. The handler
        /// looks up the observer when the event fires, so the current observer receives the DataContext.
        /// </summary>
        static void ItemFocusedObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as FrameworkElement;
            // GotFocus bubbles, so focus moving to a child inside the item also reports the item's
            // DataContext.
            el.GotFocus -= OnItemGotFocus;
            if (e.NewValue != null)
                el.GotFocus += OnItemGotFocus;
        }

        private static void OnItemGotFocus(object sender, RoutedEventArgs e)
        {
            var el = (FrameworkElement)sender;
            GetItemFocusedObserver(el)?.OnItemFocused(el.DataContext);
        }

        public static readonly DependencyProperty MouseClickOnItemObserverProperty =
            DependencyProperty.RegisterAttached("MouseClickOnItemObserver", typeof(IMouseClickOnItemObserver), typeof(ListBoxItemHelper), new PropertyMetadata(null, MouseClickOnItemObserverChanged));

        public static IMouseClickOnItemObserver GetMouseClickOnItemObserver(DependencyObject obj)
        {
            return (IMouseClickOnItemObserver)obj.GetValue(MouseClickOnItemObserverProperty);
        }

        public static void SetMouseClickOnItemObserver(DependencyObject obj, IMouseClickOnItemObserver value)
        {
            obj.SetValue(MouseClickOnItemObserverProperty, value);
        }

        /// <summary>
        /// Like the focus observer, at most one handler is attached, and none while the observer is
        /// null. The handler reads the observer at click time.
        /// </summary>
        static void MouseClickOnItemObserverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as FrameworkElement;
            // The preview event tunnels before the item or its children handle the press, so the
            // observer hears of clicks that child controls would otherwise swallow.
            el.PreviewMouseLeftButtonDown -= OnItemPreviewMouseLeftButtonDown;
            if (e.NewValue != null)
                el.PreviewMouseLeftButtonDown += OnItemPreviewMouseLeftButtonDown;
        }

        private static void OnItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var el = (FrameworkElement)sender;
            GetMouseClickOnItemObserver(el)?.OnMouseClickOnItem(el.DataContext);
        }
    }
}
