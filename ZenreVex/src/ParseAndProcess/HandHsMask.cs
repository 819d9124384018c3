using ZenreVex.Model;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// One player's hand in a hand: what his cards made and what the board looked like on each
    /// street; zero for a street the board did not reach.
    /// </summary>
    public class HandHsMask
    {
        public HandValues FlopHandValueMask;
        public HandValues TurnHandValueMask;
        public HandValues RiverHandValueMask;
        public FlopBoard FlopBoardMask;
        public TurnBoard TurnBoardMask;
        public RiverBoard RiverBoardMask;
    }
}
