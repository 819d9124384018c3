using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ZenreVex.Common;
using ZenreVex.Model.Helpers;

namespace ZenreVex.Model
{
    /// <summary>
    /// A grid of cells; a position may hold no cell.
    /// </summary>
    [ProtoContract]
    public class StatsTable : ProtoObject
    {
        [ProtoMember(1)]
        public List<StatsTableCell> Cells = new List<StatsTableCell>();
        [ProtoMember(2)]
        public int RowCount;
        [ProtoMember(3)]
        public int ColumnCount;
        /// <summary>In the HUD, keeps the grid shape with its empty cells instead of stacking the shown ones.</summary>
        [ProtoMember(4)]
        public bool DisplayAsTableInHud;

        /// <summary>
        /// Textual cells in reading order: by row, then by column.
        /// </summary>
        public IEnumerable<StatsTableCell> TextCellsSorted => Cells.Where(x => x.IsTextual).OrderBy(x => x, new StatsTableCellComparer());

        /// <summary>
        /// The cell at the position, or null when there is none.
        /// </summary>
        public StatsTableCell GetCell(int column, int row)
        {
            return Cells.FirstOrDefault(x => x.Column == column && x.Row == row);
        }

        /// <summary>
        /// Cells in columns column..column+dx and rows row..row+dy, both ends included.
        /// </summary>
        public IEnumerable<StatsTableCell> GetCellsRange(int column, int row, int dx, int dy)
        {
            return Cells.Where(x => x.Column >= column && x.Column <= column + dx && x.Row >= row && x.Row <= row + dy);
        }

        /// <summary>
        /// Text of the nearest textual cell above the cell in its column; null when there is none
        /// or the cell is null.
        /// </summary>
        public string GetColumnName(StatsTableCell cell)
        {
            if (cell == null)
                return null;
            return GetCellsRange(cell.Column, 0, 0, cell.Row - 1).Where(x => x.IsTextual).OrderByDescending(x => x.Row).FirstOrDefault()?.TextContent.Text;
        }

        /// <summary>
        /// Text of the nearest textual cell left of the cell in its row; null when there is none
        /// or the cell is null.
        /// </summary>
        public string GetRowName(StatsTableCell cell)
        {
            if (cell == null)
                return null;
            return GetCellsRange(0, cell.Row, cell.Column - 1, 0).Where(x => x.IsTextual).OrderByDescending(x => x.Column).FirstOrDefault()?.TextContent.Text;
        }
    }
}
