using System.Windows;
using System.Windows.Input;

namespace ZenreVex.DataView
{
    public static class HitTestHelper
    {
        /// <summary>
        /// The element of the program's windows under the mouse, or null when the mouse is over
        /// none of them. A text run under the mouse gives the element that holds it.
        /// </summary>
        public static UIElement GetElementUnderMouse()
        {
            var element = Mouse.DirectlyOver as DependencyObject;
            while (element != null && !(element is UIElement))
                element = (element as FrameworkContentElement)?.Parent ?? LogicalTreeHelper.GetParent(element);
            return (UIElement)element;
        }
    }
}
