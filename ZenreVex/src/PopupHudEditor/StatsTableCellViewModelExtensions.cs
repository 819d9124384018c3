using System.Linq;
using Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A table cell's place in its table (the area it covers, its spans) and its state in the
    /// table, worked out from the cell's own properties.
    /// </summary>
    public static class StatsTableCellViewModelExtensions
    {
        extension(StatsTableCellViewModel cell)
        {
            /// <summary>
            /// A copy of the cell's model as it is now, sharing nothing with the cell.
            /// </summary>
            public StatsTableCell Cell => cell.GetModel().CloneByProto();

            /// <summary>
            /// What the cell shows, as a copy of its model: default when it shows nothing.
            /// </summary>
            public StatsTableCell Label => cell.Cell;

            /// <summary>
            /// When the cell's data and its description show: both under the cell's display options.
            /// </summary>
            public StatsTableCellDisplay LabelDisplay => new StatsTableCellDisplay(cell.DisplayOptions.GetModel());

            public StatsTableCellDisplay ContentDisplay => new StatsTableCellDisplay(cell.DisplayOptions.GetModel());

            /// <summary>
            /// The cell is no longer in its table, e.g. swallowed by a merge.
            /// </summary>
            public bool ViewModelHasBeenDeleted => cell.ParentTable == null || !cell.ParentTable.Cells.Contains(cell);

            /// <summary>
            /// The cell covers the position.
            /// </summary>
            public bool IsUnderArea(int column, int row)
            {
                return cell.Intersects(column, row);
            }

            /// <summary>
            /// The cell covers some position of the area from (minColumn, minRow) to (maxColumn,
            /// maxRow), both inclusive.
            /// </summary>
            public bool IntersectsWith(int minColumn, int minRow, int maxColumn, int maxRow)
            {
                return cell.Column <= maxColumn && minColumn <= cell.Column + cell.ColumnSpan - 1
                    && cell.Row <= maxRow && minRow <= cell.Row + cell.RowSpan - 1;
            }

            public void DecrementColumnSpan(int delta = 1)
            {
                cell.IncrementColumnSpan(-delta);
            }

            public void DecrementRowSpan(int delta = 1)
            {
                cell.IncrementRowSpan(-delta);
            }

            public bool HasPostflopDiagram()
            {
                return cell.Content is PostflopDiagramCellContentViewModel;
            }

            /// <summary>
            /// Hides the highlight a drag over the cell showed.
            /// </summary>
            public void CollapseDragAndResizeMarkers()
            {
                cell.IsHighLighted = false;
            }
        }
    }

    /// <summary>
    /// The display options of a cell's data (the stat value) and of its description.
    /// </summary>
    public class StatsTableCellDisplay
    {
        public StatsTableCellDisplay(DisplayOptions displayOptions)
        {
            DataDisplayOptions = displayOptions;
            DescriptionDisplayOptions = displayOptions;
        }

        public DisplayOptions DataDisplayOptions { get; }

        public DisplayOptions DescriptionDisplayOptions { get; }
    }
}
