using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// A cell of a stats table at Column, Row. It holds text, or the stat of a filter or of an
    /// expression stat, named by id.
    /// </summary>
    [ProtoContract]
    public class StatsTableCell
    {
        [ProtoMember(1)]
        public int Column;
        [ProtoMember(2)]
        public int Row;
        [ProtoMember(3)]
        public TextCellContent TextContent;
        [ProtoMember(4)]
        public int? ContentFilterId;
        [ProtoMember(5)]
        public int? ContentExpressionStatId;

        [ProtoMember(6)]
        public bool IsDisplayOptionsHidden;

        [ProtoMember(16)]
        public DisplayOptions DisplayOptions;

        public bool IsTextual => TextContent != null;

        public override string ToString()
        {
            return $"{Column}; {Row}";
        }
    }
}
