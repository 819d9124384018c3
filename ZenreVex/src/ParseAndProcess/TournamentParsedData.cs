using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// The tournament as read from the hand's text; parts the text doesn't show stay null.
    /// </summary>
    public class TournamentParsedData
    {
        public int? TournamentId;
        public double BuyIn;
        public double Rake;
        public Currencies? Currency;
    }
}
