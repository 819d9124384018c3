using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The content of a stats table cell that shows a badge.
    /// </summary>
    [ProtoContract]
    public class BadgeCellContent : ProtoObject
    {
        [ProtoMember(1)]
        public int BadgeId;

        public BadgeCellContent()
        {
        }

        public BadgeCellContent(Badge badge)
        {
            BadgeId = badge.Id;
        }
    }
}
