using System.Windows.Controls;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// The grid a stats table's cells are laid out in; redrawn when a cell's span changes.
    /// </summary>
    public class StatsTableGrid : Grid
    {
    }
}
