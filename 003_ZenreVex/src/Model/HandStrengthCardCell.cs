namespace ZenreVex.Model
{
    /// <summary>
    /// One cell of a hand-strength filter: the hand values and board textures it asks for on each
    /// street. A mask of zero leaves that street free.
    /// </summary>
    public class HandStrengthCardCell
    {
        public HandValues FlopHandValueMask;
        public HandValues TurnHandValueMask;
        public HandValues RiverHandValueMask;
        public FlopBoard FlopBoardMask;
        public TurnBoard TurnBoardMask;
        public RiverBoard RiverBoardMask;

        /// <summary>The cell asks for a board texture on some street.</summary>
        public bool RequiresBoardHit => FlopBoardMask != 0 || TurnBoardMask != 0 || RiverBoardMask != 0;
    }
}
