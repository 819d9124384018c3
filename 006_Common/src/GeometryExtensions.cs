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
        /// The point with X multiplied by scaleX and Y by scaleY.
        /// </summary>
        public static Point Scale(this Point point, double scaleX, double scaleY)
        {
            return new Point(point.X * scaleX, point.Y * scaleY);
        }

        /// <summary>
        /// The rectangle made smaller by the margin on every side.
        /// </summary>
        public static Rect SubsctractMargin(this Rect rect, double margin)
        {
            return new Rect(rect.X + margin, rect.Y + margin, rect.Width - 2 * margin, rect.Height - 2 * margin);
        }

        /// <summary>
        /// The rectangle with its top edge moved up by delta, keeping the bottom edge; a negative
        /// delta moves it down.
        /// </summary>
        public static Rect ExtentTop(this Rect rect, double delta)
        {
            return new Rect(rect.X, rect.Y - delta, rect.Width, rect.Height + delta);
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
