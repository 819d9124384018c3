using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// A player of a processed hand: his seat and stack, and what the hand came to for him.
    /// </summary>
    public class PlayerInHand
    {
        public string Nickname;
        public int SeatNmb;
        public Positions Position;
        public double InitialStacksize;
        public PocketCards PocketCards;
        public bool IsHero;
        public bool IsReg;
        public bool IsSittingOut;
        public bool PostedSmallBlind;
        public bool PostedBigBlind;
        public TournamentInfo TournamentInfo;
        /// <summary>The player folded in the hand so far.</summary>
        public bool IsFolded;

        /// <summary>What the player put into the pot, blinds and antes included.</summary>
        public double Invested;
        public double AmountWonInHand;
        /// <summary>The part of the result that was won from the hero (lost to him when negative).</summary>
        public double AmountWonFromHero;
        /// <summary>The all-in equity correction; 0 as long as no all-in equity is worked out.</summary>
        public double AllInEvDiff;
        public bool WentToSd;
        public bool IsWinner;

        public PreflopActionRows PreflopActionRow;
        public PostflopActionRows FlopActionRow;
        public PostflopActionRows TurnActionRow;
        public PostflopActionRows RiverActionRow;
        public PreflopActionFacing PreflopActionFacing;
        public Streets LastActionStreet;
        /// <summary>The street where the player went all-in or nearly; null when he never did.</summary>
        public Streets? AlmostAllinStreet;
        public bool IsInPositionFlop;
        public bool IsOutOfPositionFlop;

        /// <summary>The initial stack in big blinds and in M.</summary>
        public double InitialStacksizeInBB;
        public double InitialStacksizeInM;
        /// <summary>The initial stack, at most the biggest one of the other players dealt in.</summary>
        public double EffInitialStacksizeInBB;
        public double EffInitialStacksizeInM;
        /// <summary>The initial stack, at most the biggest one of the players acting after him
        /// preflop; 0 when nobody does.</summary>
        public double EffStackAmongNextPlayersInBB;
        public double EffStackAmongNextPlayersInM;
        /// <summary>He acts first preflop.</summary>
        public bool IsFirstToActInHand;
        /// <summary>His stack when the hand is over: the initial one and his result, which a
        /// partial hand doesn't have.</summary>
        public double EstimatedInitialStackInNextHand;
        /// <summary>As the effective initial stack, among the players expected in the next hand.</summary>
        public double EstimatedEffInitialStackInNextHand;
        /// <summary>His position when the button moves on to the next player with chips; none
        /// when he is out of chips or sits out.</summary>
        public Positions EstimatedPositionInNextHand;

        public bool IsCardsKnown => PocketCards != null;

        /// <summary>He posted the small blind from the small blind's seat, not out of turn.</summary>
        public bool PostedSmallBlindFirst => PostedSmallBlind && Position == Positions.SB;

        /// <summary>He posted the big blind from the big blind's seat, not out of turn.</summary>
        public bool PostedBigBlindFirst => PostedBigBlind && Position == Positions.BB;

        public override string ToString()
        {
            return $"{Nickname} ({Position}, {InitialStacksize})";
        }
    }
}
