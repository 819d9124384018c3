using System.Collections.Generic;
using System.Windows;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows a stat.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(101, typeof(StatCellContent<Filter>))]
    [ProtoInclude(102, typeof(StatCellContent<ExpressionStat>))]
    public class StatCellContent : ProtoObject
    {
        /// <summary>The id of the filter or expression stat shown.</summary>
        [ProtoMember(1)]
        public int EntityId;
        [ProtoMember(2)]
        public FontOptions FontOptions;
        [ProtoMember(3)]
        public List<ColorRange> ColorRanges;
        /// <summary>The filter whose value picks the colour; 0 for the stat itself.</summary>
        [ProtoMember(4)]
        public int ColorRangesDependancyId;
        // The alignments are stored as their numbers and read as WPF alignments through
        // AlignmentExtensions, so the stored model names no WPF type.
        [ProtoMember(5, IsRequired = true)]
        internal int _verticalAlignment = (int)VerticalAlignment.Center;
        [ProtoMember(6)]
        internal int _horizontalAlignment = (int)HorizontalAlignment.Left;
        [ProtoMember(7)]
        public bool DoNotSubstituteByVsHeroStat;
        [ProtoMember(8)]
        public bool DoNotShowVsHeroStatInScopes;
        [ProtoMember(9)]
        public bool IsPopupAssigned;
        [ProtoMember(10)]
        public int AssignedPopupId;
    }

    /// <summary>
    /// The content of a cell that shows an entity of type T, as the editor creates it.
    /// </summary>
    [ProtoContract]
    public class StatCellContent<T> : StatCellContent where T : MultiEntity
    {
        public StatCellContent()
        {
        }

        public StatCellContent(T entity)
        {
            EntityId = entity.Id;
        }
    }
}
