using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A grid whose children are stacked rather than aligned in columns: the children of a row
    /// follow each other from left to right in column order, so a missing cell leaves no gap, and
    /// the rows follow each other from top to bottom, an empty row taking no room. A child is put
    /// in the row it starts in.
    /// </summary>
    public class StackingGrid : Grid
    {
        protected override Size MeasureOverride(Size constraint)
        {
            double width = 0, height = 0;
            foreach (var row in GetRows())
            {
                double rowWidth = 0, rowHeight = 0;
                foreach (var child in row)
                {
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    rowWidth += child.DesiredSize.Width;
                    rowHeight = Math.Max(rowHeight, child.DesiredSize.Height);
                }
                width = Math.Max(width, rowWidth);
                height += rowHeight;
            }
            return new Size(width, height);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            double top = 0;
            foreach (var row in GetRows())
            {
                double left = 0;
                var rowHeight = row.Max(x => x.DesiredSize.Height);
                foreach (var child in row)
                {
                    child.Arrange(new Rect(left, top, child.DesiredSize.Width, rowHeight));
                    left += child.DesiredSize.Width;
                }
                top += rowHeight;
            }
            return arrangeSize;
        }

        private IEnumerable<List<UIElement>> GetRows()
        {
            return InternalChildren.Cast<UIElement>()
                .GroupBy(GetRow)
                .OrderBy(x => x.Key)
                .Select(x => x.OrderBy(GetColumn).ToList());
        }
    }
}
