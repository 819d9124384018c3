using ProtoBuf;

namespace ZenreVex.Model
{
    /// <summary>
    /// The hand-strength part of a filter; a null card asks nothing of the hand.
    /// </summary>
    [ProtoContract]
    public class HandStrengthFilter
    {
        [ProtoMember(1)]
        public HandStrengthCard Card;
    }
}
