namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Whether a hand hit a filter (Case) and whether it had the chance to (Opp).
    /// </summary>
    public class CaseOpp
    {
        public bool Case;
        public bool Opp;
    }
}
