using ZenreVex.Model;

namespace ZenreVex.DataView
{
    /// <summary>
    /// The nickname of the player, in the cell's font.
    /// </summary>
    public class NicknameCellContentViewLogical : TextBlockLogical
    {
        public NicknameCellContentViewLogical(NicknameCellContent content, StatisticsViewData data, StatisticsViewContext context)
        {
            Text = data.Nickname;
            FontOptions = (content.FontOptions ?? ZenreVex.Common.FontOptions.Default).Clone();
        }
    }
}
