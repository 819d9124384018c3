using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Works out a selected cell's border from the border type and the block of selected cells: the
    /// outer sides of the block, its inner sides, all sides, or one side of the block.
    /// </summary>
    public static class StatsTableBorderHelper
    {
        /// <summary>
        /// selectedCells may include the cell itself, and every check skips it. A cell that is not
        /// selected still gets sides worked out against the selection.
        /// </summary>
        public static Thickness GetBorderThickness(StatsTableCellViewModel cell, IList<StatsTableCellViewModel> selectedCells, BorderOptions borderOptions)
        {
            // A side is outer when no other selected cell touches it.
            bool left = !selectedCells.Any(x => x != cell && x.Column + x.ColumnSpan == cell.Column && RowsOverlap(x, cell));
            // Spans count: a neighbour at row 0 with a span of 2 ends at row 2, so it touches a
            // cell at row 2 from above.
            bool top = !selectedCells.Any(x => x != cell && x.Row + x.RowSpan == cell.Row && ColumnsOverlap(x, cell));
            bool right = !selectedCells.Any(x => x != cell && cell.Column + cell.ColumnSpan == x.Column && RowsOverlap(x, cell));
            bool bottom = !selectedCells.Any(x => x != cell && cell.Row + cell.RowSpan == x.Row && ColumnsOverlap(x, cell));

            Thickness sides;
            switch (borderOptions.BorderType)
            {
                case BorderTypes.Outer:
                    sides = ThicknessHelper.Create(left, top, right, bottom);
                    break;
                case BorderTypes.Inner:
                    // Inner keeps only the sides shared with another selected cell. A lone
                    // selected cell gets no border.
                    sides = ThicknessHelper.Create(!left, !top, !right, !bottom);
                    break;
                case BorderTypes.All:
                    sides = ThicknessHelper.Create(true, true, true, true);
                    break;
                case BorderTypes.TopOnly:
                    // A one-side type draws that side only where it is an outer edge of the block.
                    sides = ThicknessHelper.Create(false, top, false, false);
                    break;
                case BorderTypes.BottomOnly:
                    sides = ThicknessHelper.Create(false, false, false, bottom);
                    break;
                case BorderTypes.LeftOnly:
                    sides = ThicknessHelper.Create(left, false, false, false);
                    break;
                case BorderTypes.RightOnly:
                    sides = ThicknessHelper.Create(false, false, right, false);
                    break;
                // An unknown border type leaves every side at zero.
                default:
                    sides = new Thickness();
                    break;
            }
            // The chosen sides are then scaled by the options' edge value.
            return sides.Multiply(borderOptions.EdgeValue);
        }

        /// <summary>
        /// Spans are half-open. Row 0 with span 2 covers rows 0 and 1, so it overlaps row 1 but not
        /// row 2.
        /// </summary>
        private static bool RowsOverlap(StatsTableCellViewModel a, StatsTableCellViewModel b)
        {
            return a.Row < b.Row + b.RowSpan && b.Row < a.Row + a.RowSpan;
        }

        private static bool ColumnsOverlap(StatsTableCellViewModel a, StatsTableCellViewModel b)
        {
            return a.Column < b.Column + b.ColumnSpan && b.Column < a.Column + a.ColumnSpan;
        }
    }
}
