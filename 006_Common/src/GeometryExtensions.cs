using System.Windows;

namespace Common
{
    public static class GeometryExtensions
    {
        public static Thickness Shift(this Thickness thickness, double left, double top, double right, double bottom)
        {
            return new Thickness(thickness.Left + left, thickness.Top + top, thickness.Right + right, thickness.Bottom + bottom);
        }

        public static Point Shift(this Point point, double dx, double dy)
        {
            return new Point(point.X + dx, point.Y + dy);
        }

        public static Rect Shift(this Rect rect, double dx, double dy)
        {
            return new Rect(rect.X + dx, rect.Y + dy, rect.Width, rect.Height);
        }

        /// <summary>
        /// Moves the element by growing its left and top margins.
        /// </summary>
        public static void ShiftMargin(this FrameworkElement element, double dx, double dy)
        {
            element.Margin = element.Margin.Shift(dx, dy, 0, 0);
        }
    }
}
