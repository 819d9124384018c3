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
        /// <summary>
        /// The starting hands asked for, one per preflop cell (169).
        /// </summary>
        [ProtoMember(2)]
        public bool[] PreflopRange;
        /// <summary>
        /// Every starting hand is in PreflopRange.
        /// </summary>
        [ProtoMember(3)]
        public bool IsFullPreflopRange;
    }
}
