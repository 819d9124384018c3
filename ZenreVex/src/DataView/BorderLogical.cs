using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A border around one child.
    /// </summary>
    public class BorderLogical : FrameworkElementLogical
    {
        /// <summary>Colours such as "#2C2C2C"; null for none.</summary>
        public string Background;
        public string BorderBrush;
        public Thickness BorderThickness;
        public CornerRadius CornerRadius;

        public BorderLogical()
        {
        }

        public BorderLogical(FrameworkElementLogical child)
        {
            // A null child gives a border with no children; FirstChild is then null.
            if (child != null)
                AddLogicalChild(child);
        }

        public FrameworkElementLogical FirstChild => Children.FirstOrDefault();

        public override FrameworkElement GetRootView()
        {
            // A null colour string gives a null brush: no fill or no border colour.
            return SetProperties(new Border
            {
                Background = Background?.ToBrush(),
                BorderBrush = BorderBrush?.ToBrush(),
                BorderThickness = BorderThickness,
                CornerRadius = CornerRadius
            });
        }

        /// <summary>
        /// A Border holds one child, so this replaces any earlier one.
        /// </summary>
        public override void AddChild(FrameworkElement rootView, FrameworkElement child)
        {
            ((Border)rootView).Child = child;
        }

        /// <summary>
        /// Clears the border only if the given element is its current child; otherwise nothing
        /// changes.
        /// </summary>
        public override void RemoveChild(FrameworkElement rootView, FrameworkElement child)
        {
            var border = (Border)rootView;
            if (border.Child == child)
                border.Child = null;
        }
    }
}
