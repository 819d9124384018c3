/*
 * Holds what one postflop diagram cell shows, as a filter id plus display flags serialized by
 * protobuf member number. CopyOptionsFrom copies those flags from a diagram config and returns
 * this for chaining. IsOptionsPersonal reports whether any flag is set. Default gives a shared
 * instance built on first use.
 */
namespace ZenreVex.Model
{
    using System.Collections.Generic;

    using Common;
    using Config;
    using Interfaces;
    using ProtoBuf;

    [ProtoContract]
    public class PostflopDiagramCellContent : ProtoObject, IHasFiltersToImport, IFilterContainer
    {
        private static PostflopDiagramCellContent defaultInstance;

        /// <summary>
        /// The ProtoMember numbers are the stored field tags, so they must stay unchanged for saved
        /// cells to load.
        /// </summary>
        [ProtoMember(1)]
        public int FilterId { get; set; }

        [ProtoMember(2)]
        public bool IsVertical;

        [ProtoMember(3)]
        public bool ShowPercents;

        [ProtoMember(4)]
        public bool ShowHandsCount;

        [ProtoMember(5)]
        public bool ShowWeakHandsPercent;

        [ProtoMember(6)]
        public bool IndicatorsHasEqualSizes;

        [ProtoMember(7)]
        public bool DivideValuesByWtsd;

        /// <summary>
        /// The instance is created on first access and the same object is returned afterwards, so
        /// changes to it are seen by every caller.
        /// </summary>
        public static PostflopDiagramCellContent Default =>
            defaultInstance ??
            (defaultInstance = new PostflopDiagramCellContent { ShowPercents = false, ShowWeakHandsPercent = true });

        /// <summary>
        /// Returns true when any flag is set. Default has ShowWeakHandsPercent true, so
        /// Default.IsOptionsPersonal() returns true.
        /// </summary>
        public bool IsOptionsPersonal()
        {
            if (ShowPercents || ShowHandsCount)
            {
                return true;
            }

            if (ShowWeakHandsPercent || IndicatorsHasEqualSizes || DivideValuesByWtsd)
            {
                return true;
            }

            return IsVertical;
        }

        /// <summary>
        /// Yields exactly one id, including 0, and ignores the parameter.
        /// </summary>
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            yield return FilterId;
        }

        /// <summary>
        /// Copies only the six display flags; FilterId keeps its value.
        /// </summary>
        public PostflopDiagramCellContent CopyOptionsFrom(ConfigPostflopDiagram config)
        {
            IsVertical = config.IsVertical;
            ShowPercents = config.ShowPercents;
            ShowHandsCount = config.ShowHandsCount;
            ShowWeakHandsPercent = config.ShowWeakHandsPercent;
            IndicatorsHasEqualSizes = config.IndicatorsHasEqualSizes;
            DivideValuesByWtsd = config.DivideValuesByWtsd;

            return this;
        }
    }
}
