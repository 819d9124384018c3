/*
 * Describes one preflop action row as a cell in a selectable grid, with its grid row and column
 * and whether it is selected.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class PreflopActionRowViewModel
    {
        public PreflopActionRows Row { get; set; }

        public int GridRow { get; set; }

        public int GridColumn { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// The enum name of Row is passed to ActionRowsHelper, which expands it into the full
        /// actions text.
        /// </summary>
        public override string ToString()
        {
            return ActionRowsHelper.ActionStampToFullActionsString(Row.ToString());
        }
    }
}
