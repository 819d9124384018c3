using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cells copied or cut to the buffer: their models placed relative to the top-left copied cell,
    /// the table they came from and where the block started in it.
    /// </summary>
    public class CopyStatsTableCellsData
    {
        public CopyStatsTableCellsData(IList<StatsTableCell> cells, bool toCut, StatsTableViewModel parentTable, int initialColumnInParentTable, int initialRowInParentTable)
        {
            Cells = cells;
            ToCut = toCut;
            ParentTable = parentTable;
            InitialColumnInParentTable = initialColumnInParentTable;
            InitialRowInParentTable = initialRowInParentTable;
        }

        public IList<StatsTableCell> Cells { get; }

        /// <summary>
        /// True while the source cells are still to be cleared by the paste.
        /// </summary>
        public bool ToCut { get; set; }

        public StatsTableViewModel ParentTable { get; }

        public int InitialColumnInParentTable { get; }

        public int InitialRowInParentTable { get; }
    }
}
