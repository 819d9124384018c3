using System.Windows;

namespace ZenreVex.Model
{
    /// <summary>
    /// The bounds of a stat page item as a WPF Rect; the model keeps them as numbers, so that
    /// storing it needs no WPF type.
    /// </summary>
    public static class StatPageItemExtensions
    {
        extension(StatPageItem item)
        {
            public Rect Bounds
            {
                get => new Rect(item._x, item._y, item._width, item._height);
                set
                {
                    item._x = value.X;
                    item._y = value.Y;
                    item._width = value.Width;
                    item._height = value.Height;
                }
            }
        }
    }
}
