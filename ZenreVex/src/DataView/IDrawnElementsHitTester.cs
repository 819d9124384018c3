using System.Windows;

namespace ZenreVex.DataView
{
    /// <summary>
    /// An element that draws parts of its own (drawn elements) rather than holding child
    /// elements, and tells which part is at a point.
    /// </summary>
    public interface IDrawnElementsHitTester
    {
        /// <summary>The drawn element at the point, relative to the element; null for none.</summary>
        object GetHitedDrawnElement(Point point);
    }
}
