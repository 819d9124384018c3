/*
 * Describes one postflop action row as a cell in a selectable grid, and shows it as text by
 * expanding the row's enum name into a full actions string.
 */
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class PostflopActionRowViewModel
    {
        public PostflopActionRows Row { get; set; }

        public int GridRow { get; set; }

        public int GridColumn { get; set; }

        public bool IsSelected { get; set; }

        public override string ToString()
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return ActionRowsHelper.ActionStampToFullActionsString(Row.ToString());
        }
    }
}
