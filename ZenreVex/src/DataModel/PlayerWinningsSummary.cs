/*
 * Turns one player's result in one hand into a winnings summary. The summary has either a cash
 * part or a tournament part, chosen by whether the hand is a tournament hand. Cash hands delegate
 * to PlayerStatisticsWinData.FromPlayerInHand. Tournament hands get a one-hand TournamentsWinData
 * that records a finish, a rebuy and a bounty only when the player's tournament info shows them.
 */
using System.Diagnostics;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ProtoBuf;

namespace ZenreVex.DataModel
{
    [ProtoContract]
    public class PlayerWinningsSummary
    {
        private PlayerStatisticsWinData cashWinData;

        private TournamentsWinData tournamentsWinData;

        [ProtoMember(1)]
        public PlayerStatisticsWinData CashWinData
        {
            [DebuggerStepThrough]
            get
            {
                return this.cashWinData;
            }
            [DebuggerStepThrough]
            set
            {
                this.cashWinData = value;
            }
        }

        [ProtoMember(2)]
        public TournamentsWinData TournamentsWinData
        {
            [DebuggerStepThrough]
            get
            {
                return this.tournamentsWinData;
            }
            [DebuggerStepThrough]
            set
            {
                this.tournamentsWinData = value;
            }
        }

        public int TotalHandsCount
        {
            [DebuggerStepThrough]
            get
            {
                // Reads both parts, so both must be non-null when this is read; FromPlayerInHand
                // sets only one of them and leaves the other null.
                return this.CashWinData.HandsCount + this.TournamentsWinData.HandsCount;
            }
        }

        [DebuggerStepThrough]
        public static PlayerWinningsSummary FromPlayerInHand(PlayerInHand player, Hand hand)
        {
            PlayerWinningsSummary result;

            result = new PlayerWinningsSummary();
            // Cash hands return here with TournamentsWinData left null.
            if (!hand.IsTourney)
            {
                result.CashWinData = PlayerStatisticsWinData.FromPlayerInHand(player, hand);
                return result;
            }

            result.TournamentsWinData = new TournamentsWinData();
            // Every tournament hand counts once, whether or not a finish, rebuy or bounty is
            // recorded for it.
            result.TournamentsWinData.HandsCount = 1;
            if (player.TournamentInfo.LeftTournament)
            {
                // For points tournaments both prize and buy-in are passed as 0, so they add no
                // money to the finish figures.
                result.TournamentsWinData.OnFinishedTournament(hand.TournamentInfo.Currency == Currencies.Points ? 0 : player.TournamentInfo.Prize,
                    hand.TournamentInfo.Currency == Currencies.Points ? 0 : hand.TournamentInfo.BuyInWithRake);
            }

            // Rebuys and bounties are recorded only when positive; a zero or negative amount
            // leaves the tournament data untouched.
            if (player.TournamentInfo.RebuyAmount > 0)
            {
                result.TournamentsWinData.OnDidRebuy(player.TournamentInfo.RebuyAmount);
            }

            if (player.TournamentInfo.Bounty > 0)
            {
                // The bounty is passed together with the buy-in including rake.
                result.TournamentsWinData.AddBounty(player.TournamentInfo.Bounty, hand.TournamentInfo.BuyInWithRake);
            }

            return result;
        }
    }
}
