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

        /// <summary>
        /// All four sides are zero or more.
        /// </summary>
        public static bool IsPositive(this Thickness thickness)
        {
            return thickness.Left >= 0 && thickness.Top >= 0 && thickness.Right >= 0 && thickness.Bottom >= 0;
        }

        public static Point Center(this Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// The position and size rounded to two decimals, as they are stored.
        /// </summary>
        public static Rect Rounded(this Rect rect)
        {
            return new Rect(rect.X.Rounded(), rect.Y.Rounded(), rect.Width.Rounded(), rect.Height.Rounded());
        }

        /// <summary>
        /// The two rectangles share some area; rectangles that only touch do not.
        /// </summary>
        public static bool OverlayedBy(this Rect rect, Rect other)
        {
            return rect.Left < other.Right && other.Left < rect.Right && rect.Top < other.Bottom && other.Top < rect.Bottom;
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
