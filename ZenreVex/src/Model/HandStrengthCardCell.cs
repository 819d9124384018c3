using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// One cell of a hand-strength filter: the hand values and board textures it asks for on each
    /// street. A mask of zero leaves that street free.
    /// </summary>
    [ProtoContract]
    public class HandStrengthCardCell : ProtoObject
    {
        [ProtoMember(1)]
        public HandValues FlopHandValueMask;
        [ProtoMember(2)]
        public HandValues TurnHandValueMask;
        [ProtoMember(3)]
        public HandValues RiverHandValueMask;
        [ProtoMember(4)]
        public FlopBoard FlopBoardMask;
        [ProtoMember(5)]
        public TurnBoard TurnBoardMask;
        [ProtoMember(6)]
        public RiverBoard RiverBoardMask;

        /// <summary>The cell leaves every street free.</summary>
        public bool IsEmpty => FlopHandValueMask == 0 && TurnHandValueMask == 0 && RiverHandValueMask == 0 && !RequiresBoardHit;

        /// <summary>The cell asks for a board texture on some street.</summary>
        public bool RequiresBoardHit => FlopBoardMask != 0 || TurnBoardMask != 0 || RiverBoardMask != 0;
    }
}
