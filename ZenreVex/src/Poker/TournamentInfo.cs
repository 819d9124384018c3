namespace ZenreVex.Poker
{
    /// <summary>
    /// A tournament as a hand shows it, and, on a player of the hand, how the tournament went for
    /// him (place, prize, bounty, rebuy).
    /// </summary>
    public class TournamentInfo
    {
        public int TournamentId;
        public Rooms Room;
        public Currencies Currency;
        /// <summary>The buy-in with the rake; null when the hand doesn't show it.</summary>
        public double? BuyIn;
        public double? Rake;
        public double RebuyAmount;
        /// <summary>On a player of the hand: the rebuys he made in it.</summary>
        public int RebuysCount;
        public bool? IsMtt;
        public bool IsDoubleOrNothing;
        public bool HasBounty;
        public bool IsLimit;
        public bool IsOmaha;
        public int TableSize;
        /// <summary>The starting stack measured in big blinds of the first level.</summary>
        public double InitialStacksizeInBb;
        /// <summary>How many players entered the tournament.</summary>
        public int TotalPlayers;

        public int? Place;
        public bool LeftTournament;
        public double Prize;
        public double Bounty;

        public double BuyInWithRake => BuyIn ?? 0;

        public bool DidRebuy => RebuysCount > 0;

        public void AddPrize(double prize)
        {
            Prize += prize;
        }

        public void AddBounty(double bounty)
        {
            Bounty += bounty;
        }
    }
}
