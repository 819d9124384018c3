using System.Windows;
using System.Windows.Media;

namespace Common
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree, or in the logical tree where the
        /// visual one ends; null when there is none.
        /// </summary>
        public static T FindParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            parent = parent ?? LogicalTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
                parent = (parent is Visual ? VisualTreeHelper.GetParent(parent) : null) ?? LogicalTreeHelper.GetParent(parent);
            return parent as T;
        }

        /// <summary>
        /// The ancestors in the visual tree whose DataContext is a T, nearest first.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<UIElement> FindParentsWithDataContext<T>(this DependencyObject element)
        {
            var parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            while (parent != null)
            {
                if (parent is UIElement uiElement && parent is FrameworkElement frameworkElement && frameworkElement.DataContext is T)
                    yield return uiElement;
                parent = parent is Visual ? VisualTreeHelper.GetParent(parent) : null;
            }
        }

        public static void AlignToCenter(this FrameworkElement element)
        {
            element.HorizontalAlignment = HorizontalAlignment.Center;
            element.VerticalAlignment = VerticalAlignment.Center;
        }

        /// <summary>
        /// The window the element is shown in; null when it is in none.
        /// </summary>
        public static Window FindParentWindow(this DependencyObject element)
        {
            return Window.GetWindow(element);
        }

        /// <summary>
        /// The first descendant of type T in the visual tree, searched breadth-first; null when
        /// there is none.
        /// </summary>
        public static T FindChild<T>(this DependencyObject element) where T : DependencyObject
        {
            var queue = new System.Collections.Generic.Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    if (child is T found)
                        return found;
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
