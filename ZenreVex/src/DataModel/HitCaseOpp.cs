using ZenreVex.ParseAndProcess;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// Whether a hand hit a filter (Case), had the chance to (Opp), and whether the hand reached
    /// the filter's hit point at all (Hit), which puts it on the postflop diagram.
    /// </summary>
    public class HitCaseOpp : CaseOpp
    {
        public bool Hit;
    }
}
