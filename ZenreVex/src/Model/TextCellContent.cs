using System.Collections.Generic;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Text shown in a stats table cell.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(101, typeof(CashWinRateCellContent))]
    public class TextCellContent : ProtoObject
    {
        [ProtoMember(1)]
        public string Text;
        [ProtoMember(2)]
        public FontOptions FontOptions;
        [ProtoMember(3)]
        public List<ColorRange> ColorRanges;
        /// <summary>The filter whose value picks the colour of the text; 0 for none.</summary>
        [ProtoMember(4)]
        public int ColorRangesDependancyId;

        public TextCellContent()
        {
        }

        public TextCellContent(string text)
        {
            Text = text;
        }
    }
}
