using System.Windows;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// A cell's alignment: the vertical and the horizontal alignment that the alignment dialog sets
    /// together.
    /// </summary>
    public class Alignment
    {
        public VerticalAlignment VerticalAlignment { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }
    }
}
