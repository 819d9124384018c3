using System.Windows;

namespace ZenreVex.Common
{
    /// <summary>
    /// One child's place in a ChromePanel while a child is dragged: its order and bounds at the
    /// drag start and now.
    /// </summary>
    public class ChromeSlot
    {
        public int InitialIndex { get; set; }

        public int CurrentIndex { get; set; }

        public Rect Bounds { get; set; }

        public Rect InitialBounds { get; set; }

        public bool IsDragInitiatorSlot { get; set; }

        public FrameworkElement Item { get; set; }

        public Point BoundsCenter => new Point(Bounds.X + Bounds.Width / 2, Bounds.Y + Bounds.Height / 2);

        /// <summary>
        /// The margin that moves the item from where it was laid out to its current bounds; the
        /// opposite margins keep its slot size, as ChromePanel does while dragging.
        /// </summary>
        public Thickness GetMarginFromInitialBounds()
        {
            double x = Bounds.X - InitialBounds.X;
            double y = Bounds.Y - InitialBounds.Y;
            return new Thickness(x, y, -x, -y);
        }
    }
}
