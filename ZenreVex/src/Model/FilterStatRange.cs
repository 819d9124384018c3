using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class FilterStatRange : ProtoObject
    {
        /// <summary>
        /// The filter whose stat is asked for.
        /// </summary>
        [ProtoMember(1)]
        public int FilterId;
        [ProtoMember(2)]
        public Range Range;
        /// <summary>
        /// The stat counts only with at least this many opportunities.
        /// </summary>
        [ProtoMember(3)]
        public int MinOpportuniesCount;
    }
}
