using System.Windows;

namespace ZenreVex.Model
{
    /// <summary>
    /// The alignments of cells and cell contents as WPF alignments; the model keeps them as
    /// numbers, so that storing it needs no WPF type.
    /// </summary>
    public static class AlignmentExtensions
    {
        extension(StatCellContent content)
        {
            public VerticalAlignment VerticalAlignment
            {
                get => (VerticalAlignment)content._verticalAlignment;
                set => content._verticalAlignment = (int)value;
            }

            public HorizontalAlignment HorizontalAlignment
            {
                get => (HorizontalAlignment)content._horizontalAlignment;
                set => content._horizontalAlignment = (int)value;
            }
        }

        extension(StatsTableCell cell)
        {
            public VerticalAlignment VerticalAlignment
            {
                get => (VerticalAlignment)cell._verticalAlignment;
                set => cell._verticalAlignment = (int)value;
            }

            public HorizontalAlignment HorizontalAlignment
            {
                get => (HorizontalAlignment)cell._horizontalAlignment;
                set => cell._horizontalAlignment = (int)value;
            }
        }
    }
}
