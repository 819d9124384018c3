using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows the hands count.
    /// </summary>
    [ProtoContract]
    public class HandsCounterCellContent : ProtoObject
    {
        /// <summary>
        /// The filter whose hands are counted.
        /// </summary>
        [ProtoMember(1)]
        public int FilterId;
    }
}
