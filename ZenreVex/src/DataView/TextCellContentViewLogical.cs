using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The text of a cell, coloured by the value of the data's stat when the cell has colour
    /// ranges.
    /// </summary>
    public class TextCellContentViewLogical : TextBlockLogical
    {
        public TextCellContentViewLogical(TextCellContent content, StatisticsViewData data, StatisticsViewContext context)
        {
            Text = content.Text;
            FontOptions = (content.FontOptions ?? ZenreVex.Common.FontOptions.Default).Clone();
            if (content.ColorRanges != null && content.ColorRanges.Count > 0)
                FontOptions.Foreground = ColorRangesHelper.GetColor(content.ColorRanges, data.StatData?.StatValueDouble()) ?? FontOptions.Foreground;
        }
    }
}
