using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDalronexDesign
{
    /// <summary>
    /// A border that clips its child to its rounded corners.
    /// </summary>
    public class ClippingBorder : Border
    {
        protected override void OnRender(DrawingContext dc)
        {
            if (Child != null)
            {
                // Rect throws on a negative size, so Max keeps each side at 0 when the borders are
                // wider or taller than the control.
                var inner = new Rect(BorderThickness.Left, BorderThickness.Top,
                    System.Math.Max(0, ActualWidth - BorderThickness.Left - BorderThickness.Right),
                    System.Math.Max(0, ActualHeight - BorderThickness.Top - BorderThickness.Bottom));
                // Both radii come from the top-left corner, so every corner is rounded alike.
                Child.Clip = new RectangleGeometry(inner, CornerRadius.TopLeft, CornerRadius.TopLeft);
            }
            base.OnRender(dc);
        }
    }
}
