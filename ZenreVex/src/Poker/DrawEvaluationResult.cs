namespace ZenreVex.Poker
{
    /// <summary>
    /// The draws a hand has before the river. GutshotOut is the rank that fills the gutshot,
    /// 14 or 1 for the ace.
    /// </summary>
    public struct DrawEvaluationResult
    {
        public bool FlushDraw;
        public bool Backdoor;
        /// <summary>The flush draw is to the ace, held in the hand.</summary>
        public bool AhighInFDro;
        public bool StraightDraw;
        public bool Gutshot;
        public int GutshotOut;
    }
}
