using ZenreVex.Model;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// How a hand went for one bet sizing option of a filter: Id is the option's id, Case whether
    /// the hand matched the option, Opp whether it had the chance to.
    /// </summary>
    public class BetSizingCheckData
    {
        public int Id;
        public BetSizingOption BetSizingOption;
        public bool Case;
        public bool Opp;
    }
}
