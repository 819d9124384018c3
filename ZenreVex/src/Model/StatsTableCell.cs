using System.Windows;
using ProtoBuf;
using ZenreVex.Common;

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
        /// <summary>
        /// The cell's content when it is text, as the editor puts it in Content; null otherwise.
        /// </summary>
        public TextCellContent TextContent => Content as TextCellContent;
        /// <summary>
        /// The id of the filter or expression stat the cell shows, as the editor puts it in Content.
        /// </summary>
        public int? ContentFilterId => (Content as StatCellContent<Filter>)?.EntityId;
        public int? ContentExpressionStatId => (Content as StatCellContent<ExpressionStat>)?.EntityId;

        [ProtoMember(6)]
        public bool IsDisplayOptionsHidden;

        [ProtoMember(7)]
        public ProtoObject Content;
        [ProtoMember(8, IsRequired = true)]
        public int ColumnSpan = 1;
        [ProtoMember(9, IsRequired = true)]
        public int RowSpan = 1;
        [ProtoMember(10)]
        public Templatable<CellBackground> Background;
        [ProtoMember(11)]
        public Templatable<BorderOptions> Border;
        [ProtoMember(12)]
        public SerializableThickness BorderThickness = new SerializableThickness();
        [ProtoMember(13)]
        public SerializableThickness Padding = new SerializableThickness();
        // The alignments are stored as their numbers and read as WPF alignments through
        // AlignmentExtensions, so the stored model names no WPF type.
        [ProtoMember(14, IsRequired = true)]
        internal int _verticalAlignment = (int)VerticalAlignment.Stretch;
        [ProtoMember(15, IsRequired = true)]
        internal int _horizontalAlignment = (int)HorizontalAlignment.Stretch;
        [ProtoMember(16)]
        public DisplayOptions DisplayOptions;

        /// <summary>
        /// A cell as a new table has it; its padding is the one tables are sized by.
        /// </summary>
        public static StatsTableCell Default { get; } = new StatsTableCell();

        public StatsTableCell()
        {
        }

        public StatsTableCell(int column, int row, ProtoObject content)
        {
            Column = column;
            Row = row;
            Content = content;
        }

        public bool IsTextual => TextContent != null;

        /// <summary>
        /// No content, blank text or content that reports itself default.
        /// </summary>
        public bool IsContentDefault()
        {
            if (Content == null)
                return true;
            if (Content is TextCellContent)
                return string.IsNullOrWhiteSpace(((TextCellContent)Content).Text);
            return Content is IHasIsDefault && ((IHasIsDefault)Content).IsDefault();
        }

        /// <summary>
        /// Default content with no background, border or display options.
        /// </summary>
        public bool IsDefault()
        {
            return IsContentDefault() && Background == null && Border == null && BorderThickness.IsDefault() && DisplayOptions == null;
        }

        public override string ToString()
        {
            return $"{Column}; {Row}";
        }
    }
}
