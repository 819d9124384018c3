using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// The panel of a page of a popup: its items follow each other in rows, a row wrapping when it
    /// is full.
    /// </summary>
    public class StatsPagePanel : WrapPanel
    {
        public StatsPagePanel()
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
