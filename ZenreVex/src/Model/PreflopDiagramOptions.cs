using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Options of a preflop diagram.
    /// </summary>
    [ProtoContract]
    public class PreflopDiagramOptions : ProtoObject
    {
        [ProtoMember(1)]
        public int FilterId;
        /// <summary>The id of the diagram size (see PreflopDiagramAllowedSizes).</summary>
        [ProtoMember(2)]
        public int SizeId;

        public PreflopDiagramOptions()
        {
        }

        public PreflopDiagramOptions(int filterId)
        {
            FilterId = filterId;
        }
    }
}
